/*
 * Refills the editing controls from one of two settings sources, chosen by the image-in-post
 * source radio list. The value "1" loads moduleSettings and always enables the settings panel. Any
 * other value loads portalSettings and enables the panel only when GetInGeneralSettingsFlag()
 * returns true. Both branches assign the same controls in the same order, and they call the
 * publish-date, expire-date and text-editor handlers directly so dependent controls update before
 * their text boxes are filled. Stored dates are UTC and are shown in the portal's time zone.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using DotNetNuke.Security;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Services;
using DotNetNuke.Services.Social.Notifications;
using EvriRen.Modules.LanraVexnews.SettingsController;
using System.Xml.XPath;
using System.Xml.Xsl;
using EvriRen.Modules.LanraVexnews.DataAccess;
using DotNetNuke.Framework;
using System.Web.UI.HtmlControls;
using EvriRen.Utilities;
using System.Web.Caching;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        #region Controls events

        /// <summary>
        /// Runs on postback when the source selection changes. It only writes control values and
        /// saves nothing. The two branches are copies that differ only in the settings object they
        /// read and in how the panel is enabled, so a new setting has to be added to both.
        /// </summary>
        protected void rblImageInPostSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any value other than "1" takes the portal branch, including an empty value when
            // nothing is selected.
            if (this.rblImageInPostSettingsSource.SelectedValue != "1")
            {
                tbTokenWidth.Text = portalSettings.TokenWidth.ToString();
                tbTokenHeight.Text = portalSettings.TokenHeight.ToString();
                // ASP.NET list controls throw when SelectedValue is given a value that is not
                // among their items. This FindByValue guard, like the others here, leaves the
                // current selection in place when the stored value is missing from the list.
                if (rblCSSClassPosition.Items.FindByValue(portalSettings.TokenCSSClass) != null)
                    rblCSSClassPosition.SelectedValue = portalSettings.TokenCSSClass;
                cbTokenLighbox.Checked = portalSettings.TokenLightBox;
                cbTokenTitle.Checked = portalSettings.TokenTitle;
                cbTokenDescription.Checked = portalSettings.TokenDescription;
                // Crop maps to item "2" and anything else to item "1". If crop is set but item "2"
                // is absent, the else branch still selects "1" when it exists.
                if (portalSettings.TokenResizeCrop && rblTokenImageResizeMethod.Items.FindByValue("2") != null)
                    rblTokenImageResizeMethod.SelectedValue = "2";
                else if (rblTokenImageResizeMethod.Items.FindByValue("1") != null)
                    rblTokenImageResizeMethod.SelectedValue = "1";
                if (ddlPublishDateSettings.Items.FindByValue(portalSettings.PublishDateValueType.ToString()) != null)
                {
                    ddlPublishDateSettings.SelectedValue = portalSettings.PublishDateValueType.ToString();
                }
                // The handler is called with null sender and args after the dropdown is set, so it
                // works from the new selection and must not depend on its arguments. It runs
                // before the date text boxes below are written, so those values are the ones that
                // remain.
                ddlPublishDateSettings_SelectedIndexChanged(null, null);
                if (portalSettings.PublishDateValue.HasValue)
                {
                    // The stored UTC value is shifted into the portal's TimeZoneInfo, and the date
                    // part is shown in the current culture's short date format.
                    tbxPublishDate.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Date.ToShortDateString();
                    // The time is built as hour, colon, minute, with a zero added only to
                    // one-digit minutes. For example, 9:05 local has Minute 5 with length 1,
                    // giving "9" + ":0" + "5" = "9:05". 14:30 gives "14:30". Hours are never
                    // padded.
                    if (TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString().Length == 1)
                        tbxPublishTime.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":0" + TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    else
                        tbxPublishTime.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":" + TimeZoneInfo.ConvertTimeFromUtc(portalSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    // The date box is replaced with today's UTC date unless the type is
                    // SelectedDate. The time keeps the stored value's hour and minute.
                    if (ddlPublishDateSettings.SelectedValue != ((int)PublishDateTypeEnum.SelectedDate).ToString())
                    {
                        tbxPublishDate.Text = DateTime.UtcNow.Date.ToShortDateString();
                    }
                }
                else
                {
                    // With no stored value, the date becomes today's UTC date and the time "0:00".
                    tbxPublishDate.Text = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0).Date.ToShortDateString();
                    tbxPublishTime.Text = "0:00";
                }
                if (ddlExpireDateSettings.Items.FindByValue(portalSettings.ExpireDateValueType.ToString()) != null)
                {
                    ddlExpireDateSettings.SelectedValue = portalSettings.ExpireDateValueType.ToString();
                }
                // The day count is written before the expire handler runs, so the handler sees it
                // together with the selected type.
                tbxExpireDateDaysToAdd.Text = portalSettings.ExpireDateValueToAdd.ToString();
                // This works like the publish-date call above. The expire handler runs with null
                // arguments before the expire date and time boxes are filled.
                ddlExpireDateSettings_SelectedIndexChanged(null, null);
                if (portalSettings.ExpireDateValue.HasValue)
                {
                    // This follows the same conversion and time formatting as the publish date,
                    // applied to the expire value.
                    tbxExpireDate.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Date.ToShortDateString();
                    if (TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString().Length == 1)
                        tbxExpireTime.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":0" + TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    else
                        tbxExpireTime.Text = TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":" + TimeZoneInfo.ConvertTimeFromUtc(portalSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    // As with publish, only the SelectedDate type keeps the stored expire date.
                    // Other types show today's UTC date.
                    if (ddlExpireDateSettings.SelectedValue != ((int)ExpireDateTypeEnum.SelectedDate).ToString())
                    {
                        tbxExpireDate.Text = DateTime.UtcNow.Date.ToShortDateString();
                    }
                }
                else
                {
                    // With no stored expire value, the boxes default to today's UTC date and
                    // "0:00".
                    tbxExpireDate.Text = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0).Date.ToShortDateString();
                    tbxExpireTime.Text = "0:00";
                }
                cbCategoriesSelectionExpanded.Checked = portalSettings.CategoriesSelectionExpanded;
                if (rblEventsAddEditFormDefault.Items.FindByValue(((int)portalSettings.EventsAddEditFormDefault).ToString()) != null)
                {
                    rblEventsAddEditFormDefault.SelectedValue = ((int)portalSettings.EventsAddEditFormDefault).ToString();
                }
                cbAutomaticallySetMainArticleImage.Checked = portalSettings.AutomaticallySetMainArticleImage;
                cbAutomaticallyDisplayGalleryInArticle.Checked = portalSettings.AutomaticallyDisplayGalleryInArticle;
                // The checkbox is inverted. It is checked when the setting says the main image is
                // not displayed in the gallery.
                cbDisplayMainArticleImageInGallery.Checked = !portalSettings.DisplayMainArticleImageInGallery;
                // "1" means descending and "0" ascending. Unlike the other lists, this assignment
                // has no FindByValue guard.
                ddlGalleryOrderBy.SelectedValue = portalSettings.GalleryOrderByDesc ? "1" : "0";



                // The max-character boxes are filled only for a non-TextBox editor. For TextBox
                // they keep whatever text they already had.
                if (portalSettings.TextEditorType == TextEditorType.TextBox)
                {
                    rblTextEditorType.SelectedValue = ((int)TextEditorType.TextBox).ToString();
                }
                else
                {
                    rblTextEditorType.SelectedValue = ((int)TextEditorType.ExtendedTextBox).ToString();

                    tbxTextEditorMaxChar.Text = portalSettings.TextEditorMaxChar.ToString();
                    tbxTextEditorArticleMaxChar.Text = portalSettings.TextEditorArticleMaxChar.ToString();
                }

                // This is called after the editor type is selected so the dependent editor
                // controls follow the new choice.
                rblTextEditorType_SelectedIndexChanged(null, null);
                if (rblDirectPublishDefaultState.Items.FindByValue(((int)portalSettings.DirectPublishDefaultState).ToString()) != null)
                {
                    rblDirectPublishDefaultState.SelectedValue = ((int)portalSettings.DirectPublishDefaultState).ToString();
                }
                // In the portal branch the panel is editable only when GetInGeneralSettingsFlag()
                // returns true.
                pnlImageInPostSettingsSourceTable.Enabled = GetInGeneralSettingsFlag();
            }
            else
            {
                // This branch mirrors the portal branch line for line but reads moduleSettings.
                // The time-zone conversion still uses this.PortalSettings.TimeZone.
                tbTokenWidth.Text = moduleSettings.TokenWidth.ToString();
                tbTokenHeight.Text = moduleSettings.TokenHeight.ToString();
                if (rblCSSClassPosition.Items.FindByValue(moduleSettings.TokenCSSClass) != null)
                    rblCSSClassPosition.SelectedValue = moduleSettings.TokenCSSClass;
                cbTokenLighbox.Checked = moduleSettings.TokenLightBox;
                cbTokenTitle.Checked = moduleSettings.TokenTitle;
                cbTokenDescription.Checked = moduleSettings.TokenDescription;
                if (moduleSettings.TokenResizeCrop && rblTokenImageResizeMethod.Items.FindByValue("2") != null)
                    rblTokenImageResizeMethod.SelectedValue = "2";
                else if (rblTokenImageResizeMethod.Items.FindByValue("1") != null)
                    rblTokenImageResizeMethod.SelectedValue = "1";
                if (ddlPublishDateSettings.Items.FindByValue(moduleSettings.PublishDateValueType.ToString()) != null)
                {
                    ddlPublishDateSettings.SelectedValue = moduleSettings.PublishDateValueType.ToString();
                }
                // The publish handler runs with null arguments after the module's publish type is
                // selected and before the date and time boxes are filled.
                ddlPublishDateSettings_SelectedIndexChanged(null, null);
                if (moduleSettings.PublishDateValue.HasValue)
                {
                    tbxPublishDate.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Date.ToShortDateString();
                    if (TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString().Length == 1)
                        tbxPublishTime.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":0" + TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    else
                        tbxPublishTime.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":" + TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.PublishDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    // Only SelectedDate keeps the stored date. Other types show today's UTC date
                    // while keeping the stored time.
                    if (ddlPublishDateSettings.SelectedValue != ((int)PublishDateTypeEnum.SelectedDate).ToString())
                    {
                        tbxPublishDate.Text = DateTime.UtcNow.Date.ToShortDateString();
                    }
                }
                else
                {
                    tbxPublishDate.Text = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0).Date.ToShortDateString();
                    tbxPublishTime.Text = "0:00";
                }
                if (ddlExpireDateSettings.Items.FindByValue(moduleSettings.ExpireDateValueType.ToString()) != null)
                {
                    ddlExpireDateSettings.SelectedValue = moduleSettings.ExpireDateValueType.ToString();
                }
                tbxExpireDateDaysToAdd.Text = moduleSettings.ExpireDateValueToAdd.ToString();
                // The day count from moduleSettings is set first, then the expire handler runs
                // with null arguments.
                ddlExpireDateSettings_SelectedIndexChanged(null, null);
                if (moduleSettings.ExpireDateValue.HasValue)
                {
                    tbxExpireDate.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Date.ToShortDateString();
                    if (TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString().Length == 1)
                        tbxExpireTime.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":0" + TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    else
                        tbxExpireTime.Text = TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Hour.ToString() + ":" + TimeZoneInfo.ConvertTimeFromUtc(moduleSettings.ExpireDateValue.Value, this.PortalSettings.TimeZone).Minute.ToString();
                    // This matches the portal branch: a non-SelectedDate expire type shows today's
                    // UTC date.
                    if (ddlExpireDateSettings.SelectedValue != ((int)ExpireDateTypeEnum.SelectedDate).ToString())
                    {
                        tbxExpireDate.Text = DateTime.UtcNow.Date.ToShortDateString();
                    }
                }
                else
                {
                    tbxExpireDate.Text = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0).Date.ToShortDateString();
                    tbxExpireTime.Text = "0:00";
                }
                cbCategoriesSelectionExpanded.Checked = moduleSettings.CategoriesSelectionExpanded;
                if (rblEventsAddEditFormDefault.Items.FindByValue(((int)moduleSettings.EventsAddEditFormDefault).ToString()) != null)
                {
                    rblEventsAddEditFormDefault.SelectedValue = ((int)moduleSettings.EventsAddEditFormDefault).ToString();
                }
                cbAutomaticallySetMainArticleImage.Checked = moduleSettings.AutomaticallySetMainArticleImage;
                cbAutomaticallyDisplayGalleryInArticle.Checked = moduleSettings.AutomaticallyDisplayGalleryInArticle;
                // The inversion is the same as in the portal branch, so checked means the main
                // image is not shown in the gallery.
                cbDisplayMainArticleImageInGallery.Checked = !moduleSettings.DisplayMainArticleImageInGallery;
                ddlGalleryOrderBy.SelectedValue = moduleSettings.GalleryOrderByDesc ? "1" : "0";

                if (moduleSettings.TextEditorType == TextEditorType.TextBox)
                {
                    rblTextEditorType.SelectedValue = ((int)TextEditorType.TextBox).ToString();
                }
                else
                {
                    rblTextEditorType.SelectedValue = ((int)TextEditorType.ExtendedTextBox).ToString();

                    // As in the portal branch, these boxes are written only for a non-TextBox
                    // editor.
                    tbxTextEditorMaxChar.Text = moduleSettings.TextEditorMaxChar.ToString();
                    tbxTextEditorArticleMaxChar.Text = moduleSettings.TextEditorArticleMaxChar.ToString();
                }

                rblTextEditorType_SelectedIndexChanged(null, null);
                if (rblDirectPublishDefaultState.Items.FindByValue(((int)moduleSettings.DirectPublishDefaultState).ToString()) != null)
                {
                    rblDirectPublishDefaultState.SelectedValue = ((int)moduleSettings.DirectPublishDefaultState).ToString();
                }

                // With module settings as the source, the panel is always editable, whatever
                // GetInGeneralSettingsFlag() would return.
                pnlImageInPostSettingsSourceTable.Enabled = true;
            }
        }

        #endregion
    }
}
