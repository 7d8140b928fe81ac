/*
 * Builds and saves gallery settings from the edit form, manages a list of replacement characters,
 * and prepares the rows of the permissions grid. The audio and video saves read one shared set of
 * text boxes, theme list and check boxes, and the "gravity" gallery has its own controls. That
 * gallery's save and load are mirror images: enum values are written to the radio lists as integer
 * strings, and the linked instance as "tabId|moduleId", so the save can parse back exactly what
 * the load wrote. The row handler locks the administrator role's row and fills category names and
 * comma-wrapped id lists for the other rows. Adding a user creates a permissions row with default
 * flags, using the same module-or-portal scope as the grid, and then refills the grid.
 */
#region Using Statements
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Security;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;
using DotNetNuke.Security.Roles;
using DotNetNuke.Common.Utilities; 
using DotNetNuke.Services.Exceptions;
using EvriRen.Modules.LanraVexNews.Library;
using EvriRen.Modules.LanraVexNews.WebShare;
using Newtonsoft.Json;
#endregion

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        /// <summary>
        /// Saves the audio gallery display settings for the given module. ArticleID is left null so
        /// the row applies to the module rather than to one article. Any exception thrown here is
        /// logged and makes the save report failure.
        /// </summary>
        private void SaveAudioGallerySettings(int? moduleID)
        {
            try
            {
                AudioGalleryController c = new AudioGalleryController();
                AudioGalleryController.AudioGallerySettings s = new AudioGalleryController.AudioGallerySettings();

                s.PortalID = PortalId;
                s.ModuleID = moduleID;
                s.ArticleID = null;

                // TryParse sets its out value to 0 when parsing fails, so the starting 100 is
                // never what gets stored. A property is assigned only when its box parses, so a
                // blank or non-numeric box (for example "abc" in the width box) leaves that
                // property at whatever the new settings object already holds.
                int intConverter = 100;
                if (Int32.TryParse(tbGalleryThumbWidth.Text, out intConverter))
                    s.ThumbWidth = intConverter;
                if (Int32.TryParse(tbGalleryThumbHeight.Text, out intConverter))
                    s.ThumbHeight = intConverter;
                if (Int32.TryParse(tbGalleryNuberOfColumns.Text, out intConverter))
                    s.NumOfColumns = intConverter;
                if (Int32.TryParse(tbGalleryItemsPerPage.Text, out intConverter))
                    s.ItemsPerPage = intConverter;

                // A negative SelectedIndex means no theme is selected, for example when the list
                // is empty. In that case the audio themes constant is stored instead of a list
                // value.
                if (ddlGalleryTheme.SelectedIndex < 0)
                    s.GalleryTheme = Constants.AUDIOGALLERYTHEMES;
                else
                    s.GalleryTheme = ddlGalleryTheme.SelectedValue;
                // The check boxes are copied as they are, with no default or fallback.
                s.ShowTitle = cbItemTitle.Checked;
                s.ShowDescription = cbGIItemDescription.Checked;
                
                c.InsertUpdateSettings(s);
            }
            catch (Exception ex)
            {
                SavePartFailed(ex, "Saving audio gallery settings");
            }
        }
        /// <summary>
        /// Reads the same text boxes, theme list and check boxes as the audio save, so both
        /// galleries receive identical values from one form. Exceptions are logged here in the
        /// same way.
        /// </summary>
        private void SaveVideoGallerySettings(int? moduleID)
        {
            try
            {
                VideoGalleryController c = new VideoGalleryController();
                VideoGalleryController.VideoGallerySettings s = new VideoGalleryController.VideoGallerySettings();

                s.PortalID = PortalId;
                s.ModuleID = moduleID;
                s.ArticleID = null;

                // Same parse rule as the audio save: only boxes that hold valid integers overwrite
                // the new object's values.
                int intConverter = 100;
                if (Int32.TryParse(tbGalleryThumbWidth.Text, out intConverter))
                    s.ThumbWidth = intConverter;
                if (Int32.TryParse(tbGalleryThumbHeight.Text, out intConverter))
                    s.ThumbHeight = intConverter;
                if (Int32.TryParse(tbGalleryNuberOfColumns.Text, out intConverter))
                    s.NumOfColumns = intConverter;
                if (Int32.TryParse(tbGalleryItemsPerPage.Text, out intConverter))
                    s.ItemsPerPage = intConverter;

                // The theme list is the same one the audio save reads, but with nothing selected
                // the fallback here is the video themes constant.
                if (ddlGalleryTheme.SelectedIndex < 0)
                    s.GalleryTheme = Constants.VIDEOGALLERYTHEMES;
                else
                    s.GalleryTheme = ddlGalleryTheme.SelectedValue;
                s.ShowTitle = cbItemTitle.Checked;
                s.ShowDescription = cbGIItemDescription.Checked;

                c.InsertUpdateSettings(s);
            }
            catch (Exception ex)
            {
                SavePartFailed(ex, "Saving video gallery settings");
            }
        }


        /// <summary>
        /// This method has no try/catch, unlike the audio and video saves. Any exception from
        /// Enum.Parse, from the instance parsing or from the controller reaches the caller instead
        /// of being logged here.
        /// </summary>
        private void SaveGravityGallerySettings(int? moduleID)
        {
            GravityGallerySettings s = new GravityGallerySettings();

            s.PortalID = PortalId;
            s.ModuleID = moduleID;
            s.ArticleID = null;

            int intConverter = 100;
            // A property is written only when its box parses as an integer, as in the other
            // gallery saves.
            if (Int32.TryParse(tbGravityGalleryThumbnailWidth.Text, out intConverter))
                s.ThumbnailWidth = intConverter;
            if (Int32.TryParse(tbGravityGalleryThumbnailHeight.Text, out intConverter))
                s.ThumbnailHeight = intConverter;
            if (Int32.TryParse(tbGravityGalleryItemsPerPage.Text, out intConverter))
                s.ItemsPerPage = intConverter;
            if (Int32.TryParse(tbGravityGalleryJpegQuality.Text, out intConverter))
                s.JpegQuality = intConverter;

            s.Template = ddlGravityGallerySelectTemplate.SelectedValue;
            // Enum.Parse accepts the numeric strings that LoadGravityGallerySettings puts into
            // these radio lists, as well as member names. A value that matches neither throws
            // ArgumentException, which is not caught here.
            s.GalleryLightbox = (GalleryLightboxType)
                Enum.Parse(typeof(GalleryLightboxType), rblGalleryLightbox.SelectedValue);
            s.ThumbnailResizeMethod = (ResizeMethod)Enum.Parse(typeof(ResizeMethod),
                rblGravityGalleryResizeMethod.SelectedValue);
            s.EnablePagination = cbGravityGalleryEnablePagination.Checked;
            s.DisplayTitle = cbGravityGalleryDisplayTitle.Checked;
            s.DisplayDescription = cbGravityGalleryDisplayDescription.Checked;
            s.DisplayTitleInLightbox = cbGravityGalleryDisplayTitleInLightbox.Checked;
            s.DisplayDescriptionInLightbox = cbGravityGalleryDisplayDescriptionInLightbox.Checked;

            // When the link box is unchecked, only the flag is cleared. GravityModuleTabId and
            // GravityModuleModuleId keep whatever the new object holds.
            if (cbShowLinkToGravityGallery.Checked)
            {
                s.ShowLinkToGravityGallery = true;
                // "-1" is treated as "no instance chosen". With that value the flag is still set
                // to true but no tab or module id is stored.
                if (ddlGravityGalleryInstances.SelectedValue != "-1")
                {
                    // Instance values have the form "tabId|moduleId". For example, "56|412" splits
                    // into ["56", "412"], giving tab id 56 and module id 412. Both parts must
                    // parse or neither id is set. The second parse writes into
                    // gravityInstanceModuleId, which is not a local of this method.
                    var instanceIdParts = ddlGravityGalleryInstances.SelectedValue.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (Int32.TryParse(instanceIdParts[0], out intConverter) && Int32.TryParse(instanceIdParts[1], out gravityInstanceModuleId))
                    {
                        s.GravityModuleTabId = intConverter;
                        s.GravityModuleModuleId = gravityInstanceModuleId;
                    }
                }
            }
            else
                s.ShowLinkToGravityGallery = false;

            // The gravity controller is called statically, while the audio and video saves create
            // a controller instance.
            GravityGalleryController.InsertUpdateSettings(s);
        }

        /// <summary>
        /// Copies stored gravity settings into the form, the reverse of SaveGravityGallerySettings.
        /// Enum values are written as their integer form so that the radio list values round-trip
        /// through Enum.Parse on save.
        /// </summary>
        private void LoadGravityGallerySettings(GravityGallerySettings settings)
        {
            tbGravityGalleryThumbnailWidth.Text = settings.ThumbnailWidth.ToString();
            tbGravityGalleryThumbnailHeight.Text = settings.ThumbnailHeight.ToString();
            tbGravityGalleryItemsPerPage.Text = settings.ItemsPerPage.ToString();
            tbGravityGalleryJpegQuality.Text = settings.JpegQuality.ToString();
            // The template is selected only when the list contains it. Otherwise the list keeps
            // its current selection, because setting SelectedValue to a value that isn't in the
            // list throws.
            if (ddlGravityGallerySelectTemplate.Items.FindByValue(settings.Template) != null)
                ddlGravityGallerySelectTemplate.SelectedValue = settings.Template;
            rblGalleryLightbox.SelectedValue = ((int)settings.GalleryLightbox).ToString();
            rblGravityGalleryResizeMethod.SelectedValue = ((int)settings.ThumbnailResizeMethod).ToString();
            cbGravityGalleryEnablePagination.Checked = settings.EnablePagination;
            cbGravityGalleryDisplayTitle.Checked = settings.DisplayTitle;
            cbGravityGalleryDisplayDescription.Checked = settings.DisplayDescription;
            cbGravityGalleryDisplayTitleInLightbox.Checked = settings.DisplayTitleInLightbox;
            cbGravityGalleryDisplayDescriptionInLightbox.Checked = settings.DisplayDescriptionInLightbox;
            // The link box first follows the stored flag. The nested checks below may clear it
            // again.
            cbShowLinkToGravityGallery.Checked = settings.ShowLinkToGravityGallery;
            if (settings.ShowLinkToGravityGallery)
            {
                // Both ids must be present. They are rebuilt as "tab|module", the same form the
                // save splits, so the stored pair can be matched against the instance list.
                if (settings.GravityModuleTabId != null && settings.GravityModuleModuleId != null)
                {
                    // If the stored pair is no longer one of the list's values, the link box is
                    // unchecked instead, so the form shows no link.
                    if (ddlGravityGalleryInstances.Items.FindByValue(
                        settings.GravityModuleTabId.ToString() + "|" + settings.GravityModuleModuleId.ToString()) != null)
                    {
                        // The check box is known to be checked here, so the instances row becomes
                        // visible and the fourth lightbox option (index 3) is enabled. Both happen
                        // only in this branch.
                        trGravityGalleryInstances.Visible = cbShowLinkToGravityGallery.Checked;
                        ddlGravityGalleryInstances.SelectedValue = settings.GravityModuleTabId.ToString() + "|" + settings.GravityModuleModuleId.ToString();
                        rblGalleryLightbox.Items[3].Enabled = cbShowLinkToGravityGallery.Checked;
                    }
                    else
                        cbShowLinkToGravityGallery.Checked = false;
                }
            }
        }
        /// <summary>
        /// A pair is accepted only when the trimmed old text is non-empty, both texts are at most 3
        /// characters long and the two differ; the new text may be empty. For example, "ä" to "ae"
        /// is accepted, while "abcd" is ignored without any message. On success the boxes are
        /// cleared and gvCharList is rebound so the new pair shows.
        /// </summary>
        protected void btnAddCharacter_Click(object sender, EventArgs e)
        {
            string oldText = tbOldCharacter.Text.Trim();
            string newText = tbNewCharacter.Text.Trim();
            if (!string.IsNullOrEmpty(oldText) && oldText.Length <= 3 && newText.Length <= 3 && oldText != newText)
            {
                DataAccess.AddCharToList(PortalId, oldText, newText);
                tbNewCharacter.Text = "";
                tbOldCharacter.Text = "";
                gvCharList.DataBind();
            }
        }

        /// <summary>
        /// Runs once per bound grid row, and only data rows are handled. The administrator role's
        /// row gets every permission forced on and locked. Every other row gets its selected show
        /// and add-to categories loaded from the database. After that, for every data row, the
        /// category list panels are shown or hidden from the hidden id fields.
        /// </summary>
        protected void gvPremissions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The label found under the id "lblUserName" holds the role name, which is
                // compared exactly with the portal's administrator role name.
                Label lblRoleName = ((Label)e.Row.FindControl("lblUserName"));
                if (lblRoleName != null)
                {
                    if (lblRoleName.Text == PortalSettings.AdministratorRoleName)
                    {
                        // The remove action is hidden on the administrator row, so that role
                        // cannot be dropped from the grid.
                        LinkButton lbRemove = (LinkButton)e.Row.FindControl("lbRemove");
                        lbRemove.Visible = false;
                        lbRemove.Dispose();
                        //ApproveComments
                        CheckBox cb = (CheckBox)e.Row.FindControl("cbApprove");
                        // Each permission box on the administrator row is shown as checked and
                        // disabled, whatever value was bound from the stored permissions.
                        cb.Checked = true;
                        cb.Enabled = false;
                        //AddEditCategories
                        cb= (CheckBox)e.Row.FindControl("cbAddEditCategories");
                        cb.Checked = true;
                        cb.Enabled = false;
                        //DocumentDownload
                        cb= (CheckBox)e.Row.FindControl("cbDocumentDownload");
                        cb.Checked = true;
                        cb.Enabled = false;
                        //DocumentUpload
                        cb = (CheckBox)e.Row.FindControl("cbDocumentUpload");
                        cb.Checked = true;
                        cb.Enabled = false;
                        //UseAllCategories
                        cb = (CheckBox)e.Row.FindControl("cbUseAllCategories");
                        cb.Checked = true;
                        cb.Enabled = false;
                        //ViewPaidContent
                        cb = (CheckBox)e.Row.FindControl("cbViewPaidContent");
                        cb.Checked = true;
                        cb.Enabled = false;
                        //AllowToComment
                        cb = (CheckBox)e.Row.FindControl("cbAllowToComment");
                        cb.Checked = true;
                        cb.Enabled = false;
                        cb.Dispose();
                        //ShowAllCategories
                        RadioButton rb = (RadioButton)e.Row.FindControl("rbShowAllCategs");
                        if (rb != null)
                        {
                            // For the administrator row the category radios are locked to show-all
                            // and add-to-all, and the alternatives are hidden.
                            rb.Checked = true;
                            rb.Enabled = false;
                        }
                        //ShowSelectedCategories
                        rb = (RadioButton)e.Row.FindControl("rbShowSelectedCategories");
                        if (rb != null)
                        {
                            rb.Enabled = false;
                            rb.Visible = false;
                        }
                        rb = (RadioButton)e.Row.FindControl("rbShowAllCategoriesEx");
                        if (rb != null)
                        {
                            rb.Checked = true;
                            rb.Enabled = false;
                        }
                        rb = (RadioButton)e.Row.FindControl("rbHideAllCategAdd");
                        if (rb != null)
                        {
                            rb.Enabled = false;
                            rb.Checked = false;
                            rb.Visible = false;
                        }
                        //HideSelectedCategories
                        rb = (RadioButton)e.Row.FindControl("rbHideSelectedCategories");
                        if (rb != null)
                        {
                            rb.Visible = false;
                            rb.Checked = false;
                        }
                        //HideAllCategories
                        rb = (RadioButton)e.Row.FindControl("rbHideAllCategoies");
                        if (rb != null)
                        {
                            rb.Visible = false;
                            rb.Checked = false;
                        }
                        rb.Dispose();
                        //AddArticleToAll
                        LinkButton lbPermAll = (LinkButton)e.Row.FindControl("lbPermAll");
                        if (lbPermAll != null)
                        {
                            // Hiding through the CSS "visibility" property still renders the
                            // button and keeps its space in the layout, unlike Visible = false,
                            // which leaves it out of the page.
                            lbPermAll.Style.Add("visibility", "hidden"); 
                        }
                        lbPermAll.Dispose();
                        // A permissions source other than "1" means portal-wide permissions, which are
                        // stored with a null module id.
                        int? permissionsModuleId = new int?(ModuleId);
                        if (rblPermisionsSource.SelectedValue != "1")
                            permissionsModuleId = null;
                        // The check uses the administrator role id and the same scope rule as the
                        // comment above. When it returns true and the row has an "lbApplyAllTemp"
                        // button, the row's hfCheckApplyAll is set.
                        if (PermissionsDB.FirstTimePermissionsLoad(PortalId, permissionsModuleId, this.PortalSettings.AdministratorRoleId))
                        {
                            LinkButton lbapplyalltemp = (LinkButton)e.Row.FindControl("lbApplyAllTemp");
                            if (lbapplyalltemp != null)
                            {
                                HiddenField hfCheckApplyAll = (HiddenField)e.Row.FindControl("hfCheckApplyAll");
                                if (hfCheckApplyAll != null)
                                {
                                    // bool.TrueString is the string "True", the same value the
                                    // non-administrator branch writes to this field.
                                    hfCheckApplyAll.Value = bool.TrueString;
                                }
                            }
                            lbapplyalltemp.Dispose();
                        }
                    }
                    else
                    {
                        // Every role other than the administrator role comes here. Selected
                        // show-categories are loaded only when show-all is not checked.
                        RadioButton rb = (RadioButton)e.Row.FindControl("rbShowAllCategs");
                        if (rb != null && !rb.Checked)
                        {
                            HiddenField hf = (HiddenField)e.Row.FindControl("hfCategories");
                            if (hf != null)
                            {
                                // The field named "hfUserID" is read as the permission id passed
                                // to the category queries. An empty value skips loading. A
                                // non-numeric value makes Convert.ToInt32 throw.
                                HiddenField hfPermissionId = (HiddenField)e.Row.FindControl("hfUserID");

                                if (hfPermissionId != null && hfPermissionId.Value != "")
                                {
                                    TextBox tb = (TextBox)e.Row.FindControl("tbCategs");
                                    tb.Text = "";
                                    int permissionId = Convert.ToInt32(hfPermissionId.Value);
                                    // Columns 1 and 2 of the first table are read as the category
                                    // id and the category name.
                                    System.Data.DataSet ds = DataAccess.GetRolePremissionsShowCategoryWithNames(permissionId);
                                    // With no rows, the text box stays empty because it was
                                    // cleared above, and the hidden field keeps its bound value.
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {
                                        rb = (RadioButton)e.Row.FindControl("rbHideSelectedCategories");
                                        if (rb != null)
                                        {
                                            rb.Checked = false;
                                        }
                                        // The hidden field holds ids wrapped in commas, and
                                        // the text box holds names joined by ", ". For example,
                                        // ids 4 and 9 named News and Sports give ",4,9," and
                                        // "News, Sports".
                                        hf.Value = ",";
                                        foreach (DataRow dr in ds.Tables[0].Rows)
                                        {
                                            hf.Value = hf.Value + dr.ItemArray[1].ToString() + ",";
                                            tb.Text = tb.Text + dr.ItemArray[2].ToString() + ", ";
                                        }
                                        // Drops the trailing ", " left by the loop, so "News,
                                        // Sports, " becomes "News, Sports".
                                        if (tb.Text != "")
                                            tb.Text = tb.Text.Substring(0, tb.Text.Length - 2);
                                    }
                                    hfPermissionId.Dispose();
                                }
                                hf.Dispose();
                            }
                        }
                        rb.Dispose();
                        // The add-to-category controls are handled next, separately from the
                        // show-category ones above.
                        rb = (RadioButton)e.Row.FindControl("rbShowAllCategoriesEx");

                        if (rb != null)
                        {
                            HiddenField hfAddToCategoryIds = (HiddenField)e.Row.FindControl("hfUseID");
                            // A SelectedIndex of -1 means no sharing portal is selected. Only then
                            // do the add-to-category choices stay editable. When a sharing portal
                            // is selected, they are locked in the else branch below.
                            if (lbSharingPortalID.SelectedIndex == -1)
                            {
                                if (!rb.Checked)
                                {
                                    rb.Enabled = true;
                                    if (hfAddToCategoryIds != null)
                                    {
                                        HiddenField hfPermissionId = (HiddenField)e.Row.FindControl("hfUserID");
                                        if (hfPermissionId != null && hfPermissionId.Value != "")
                                        {
                                            TextBox tb = (TextBox)e.Row.FindControl("tbCategsAdd");
                                            tb.Text = "";
                                            int permissionId = Convert.ToInt32(hfPermissionId.Value);
                                            // Uses the same column layout as the show-category
                                            // query: index 1 is the id and index 2 is the name.
                                            System.Data.DataSet ds = DataAccess.GetRolePremissionsAddToCategoryWithNames(permissionId);
                                            //RolePremissionsAddToCategory
                                            if (ds.Tables[0].Rows.Count > 0)
                                            {
                                                RadioButton rbHide = (RadioButton)e.Row.FindControl("rbHideSelectedCategoriesAdd");
                                                if (rbHide != null)
                                                {
                                                    rbHide.Enabled = true;
                                                    rbHide.Checked = false;
                                                }
                                                // The ids are built in the same ",id,id," form as
                                                // the show-category list, but into the row's
                                                // "hfUseID" field.
                                                hfAddToCategoryIds.Value = ",";
                                                foreach (DataRow dr in ds.Tables[0].Rows)
                                                {
                                                    hfAddToCategoryIds.Value = hfAddToCategoryIds.Value + dr.ItemArray[1].ToString() + ",";
                                                    tb.Text = tb.Text + dr.ItemArray[2].ToString() + ", ";
                                                }
                                                if (tb.Text != "")
                                                    tb.Text = tb.Text.Substring(0, tb.Text.Length - 2);
                                            }
                                            else
                                            {
                                                // With no add-to-category rows, both apply-all
                                                // buttons are hidden through CSS visibility and
                                                // hfCheckApplyAll is set to "True".
                                                LinkButton lbApplyAllTemp = (LinkButton)e.Row.FindControl("lbApplyAllTemp");
                                                if (lbApplyAllTemp != null)
                                                {
                                                    lbApplyAllTemp.Style.Add("visibility", "hidden");
                                                    HiddenField hfcheck = (HiddenField)e.Row.FindControl("hfCheckApplyAll");
                                                    if (hfcheck != null)
                                                    {
                                                        hfcheck.Value = bool.TrueString;
                                                    }
                                                }
                                                lbApplyAllTemp.Dispose();
                                                LinkButton lbPermAll = (LinkButton)e.Row.FindControl("lbPermAll");
                                                if (lbPermAll != null)
                                                {
                                                    lbPermAll.Style.Add("visibility", "hidden");
                                                }
                                                lbPermAll.Dispose();

                                            }
                                            hfPermissionId.Dispose();
                                        }
                                        hfAddToCategoryIds.Dispose();
                                    }
                                }
                            }
                            else
                            {
                                // When a sharing portal is selected, add-to-all is cleared and
                                // disabled, hide-selected is forced on and disabled, and hide-all
                                // is forced off and disabled, so the row's add scope cannot be
                                // changed.
                                rb.Enabled = false;
                                rb.Checked = false;
                                RadioButton rbHide  = (RadioButton)e.Row.FindControl("rbHideSelectedCategoriesAdd");
                                if (rbHide != null)
                                {
                                    rbHide.Enabled = false;
                                    rbHide.Checked = true;
                                }
                                rbHide.Dispose();

                                rbHide = (RadioButton)e.Row.FindControl("rbHideAllCategAdd");
                                if (rbHide != null)
                                {
                                    rbHide.Enabled = false;
                                    rbHide.Checked = false;
                                }
                                rbHide.Dispose();
                                LinkButton lbApplyAllTemp = (LinkButton)e.Row.FindControl("lbApplyAllTemp");
                                if (lbApplyAllTemp != null)
                                {
                                    // HtmlTextWriterStyle.Visibility renders the same CSS
                                    // "visibility" property as the string key used elsewhere in
                                    // this handler.
                                    lbApplyAllTemp.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                                }
                                lbApplyAllTemp.Dispose();
                            }
                        }
                        rb.Dispose();
                    }
                    lblRoleName.Dispose();
                }
                // This step and the next run for every data row, administrator or not. The panel
                // is shown only when its hidden id list is non-empty. For example, ",4,9," gives
                // "display: block" and "" gives "display:none". display:none keeps the panel in
                // the markup, unlike Visible = false.
                RadioButton rbHideAllCategAdd = (RadioButton)e.Row.FindControl("rbHideAllCategAdd");
                if (rbHideAllCategAdd != null && rbHideAllCategAdd.Checked)
                {
                    HiddenField hfAddToCategoryIds = (HiddenField)e.Row.FindControl("hfUseID");
                    Panel pnl = (Panel)e.Row.FindControl("pnlListBoxCategAdd");
                    pnl.Attributes["style"] = string.IsNullOrEmpty(hfAddToCategoryIds.Value) ? "display:none" : "display: block";
                }

                // Same rule for the show-selected choice: the panel "pnlListBoxCategAddEx" is
                // shown only when hfCategories has a value.
                RadioButton rbShowSelectedCategories = (RadioButton)e.Row.FindControl("rbShowSelectedCategories");
                if (rbShowSelectedCategories != null && rbShowSelectedCategories.Checked)
                {
                    HiddenField hfShowCategoryIds = (HiddenField)e.Row.FindControl("hfCategories");
                    Panel pnl = (Panel)e.Row.FindControl("pnlListBoxCategAddEx");
                    pnl.Attributes["style"] = string.IsNullOrEmpty(hfShowCategoryIds.Value) ? "display:none" : "display: block";
                }
            }
        }


        /// <summary>
        /// Adds a user to the permissions list with default permissions. Blank input, unknown
        /// users, super users and members of the administrator role are each rejected with a
        /// localized message, and the method returns without saving.
        /// </summary>
        protected void lbUsernameAdd_Click(object sender, EventArgs e)
        {
            string username = tbUserNameToAdd.Text.Trim();
            if (string.IsNullOrEmpty(username))
            {
                lblAdduserMessage.Text = Localization.GetString("NoUsername", LocalResourceFile);
                return;
            }
            //find user by id or username
            UserInfo ui;
            int userID;
            // A numeric user id in the hidden field takes priority. The typed name is used only
            // when the hidden field does not parse, for example when it is empty.
            if (int.TryParse(hfUserIdToAdd.Value, out userID))
            {
                ui = UserController.GetUserById(PortalId, userID);
            }
            else
            {
                if (!string.IsNullOrEmpty(username))
                    ui = UserController.GetUserByName(PortalId, username);
                else
                {
                    lblAdduserMessage.Text = Localization.GetString("NoUser", LocalResourceFile);
                    return;
                }
            }
            if (ui == null)
            {
                lblAdduserMessage.Text = Localization.GetString("NoUser", LocalResourceFile);
                return;
            }
            // Super users and administrator role members are refused, matching the administrator
            // row that the grid locks.
            if (ui.IsSuperUser || ui.IsInRole(PortalSettings.AdministratorRoleName))
            {
                // this user is administrator or super user
                lblAdduserMessage.Text = Localization.GetString("NoEditAdmin", LocalResourceFile);
                return;
            }
            PermissionsController cpc = new PermissionsController();
            PermissionsController.Permissions p = new PermissionsController.Permissions();
            //new permissions  
            p.PortalID = PortalId;
            // Same scope rule as the grid: source "1" ties the row to this module, and any other
            // source stores a null module id, which means portal-wide permissions.
            p.ModuleID = rblPermisionsSource.SelectedValue != "1" ? null : new int?(ModuleId);
            p.UserID = ui.UserID;
            p.ApproveArticles = false;
            p.DocumentUpload = false;
            p.DocumentDownload = false;
            p.AddEditCategories = false;
            p.AllowToComment = false;
            p.ApproveComments = false;
            p.ViewPaidContent = false;
            p.ShowSharedGallery = false;
            p.ShowCustomGallery = false;
            p.AddPerArticle = false;
            p.PostToSocialNetwork = false;
            p.AddArticleToAll = false;
            // Every permission starts off except ShowAllCategories, so a newly added user sees all
            // categories until the row is edited.
            p.ShowAllCategories = true;
            p.CustomFields = false;
            // Any non-zero return counts as success; zero is reported as an error and the name box
            // is kept.
            if (cpc.InsertUpdateUserPremissions(p) != 0)
            {
                lblAdduserMessage.Text = string.Format(Localization.GetString("AdUserSucc", LocalResourceFile), ui.Username);
                tbUserNameToAdd.Text = "";
                // The grid is refilled with the same module or portal scope that was used for the
                // insert, so the new user's row appears.
                FillPremissionsGrid(rblPermisionsSource.SelectedValue != "1" ? null : new int?(ModuleId));
            }
            else
            {
                lblAdduserMessage.Text = Localization.GetString("AdUserError", LocalResourceFile);
            }
        }
    }
}
