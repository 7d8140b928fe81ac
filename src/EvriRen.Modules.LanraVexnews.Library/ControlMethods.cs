using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Small helpers for server controls.
    /// </summary>
    public static class ControlMethods
    {
        /// <summary>
        /// True when the current postback was raised by the control with this ID: it is the
        /// event target, or a button of that ID submitted its name with the form.
        /// </summary>
        public static bool IsPostBackControl(Page page, string controlId)
        {
            if (page == null || string.IsNullOrEmpty(controlId) || !page.IsPostBack)
            {
                return false;
            }
            if (EndsWithId(page.Request.Form["__EVENTTARGET"], controlId))
            {
                return true;
            }
            foreach (string key in page.Request.Form.AllKeys)
            {
                // Image buttons post "name.x" and "name.y".
                string name = key != null && (key.EndsWith(".x") || key.EndsWith(".y")) ? key.Substring(0, key.Length - 2) : key;
                if (EndsWithId(name, controlId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Selects the item with this value when the list has one; otherwise leaves the list as it is.</summary>
        public static void SetRadioButtonListValue(RadioButtonList list, string value)
        {
            Select(list, value);
        }

        /// <summary>Selects the item with this value when the list has one; otherwise leaves the list as it is.</summary>
        public static void SetDropDownListValue(DropDownList list, string value)
        {
            Select(list, value);
        }

        private static void Select(ListControl list, string value)
        {
            if (list == null || value == null)
            {
                return;
            }
            ListItem item = list.Items.FindByValue(value);
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }

        private static bool EndsWithId(string uniqueId, string controlId)
        {
            if (string.IsNullOrEmpty(uniqueId))
            {
                return false;
            }
            return uniqueId == controlId || uniqueId.EndsWith("$" + controlId, StringComparison.Ordinal);
        }
    }
}
