using System.Web.UI;
using System.Web.UI.WebControls;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// A RadioButtonList that renders a disabled item (ListItem.Enabled false) as a disabled radio
    /// button, as the .NET Framework does. Mono's RadioButtonList renders every item with the
    /// list's own Enabled state, so an item the code switches off (the forum comment source, the
    /// gallery lightbox choices) could still be chosen there.
    /// </summary>
    public class ItemStateRadioButtonList : RadioButtonList
    {
        protected override void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
        {
            if (Items[repeatIndex].Enabled || !Enabled)
            {
                base.RenderItem(itemType, repeatIndex, repeatInfo, writer);
                return;
            }

            // View state is saved before rendering, so the list's own state is not changed by this.
            Enabled = false;
            base.RenderItem(itemType, repeatIndex, repeatInfo, writer);
            Enabled = true;
        }
    }
}
