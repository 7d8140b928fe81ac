using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexNews.Categories;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        #region Constants and lookups

        /// <summary>
        /// Control key of the template editor, passed to UrlResolve.GetUrl by the "edit template"
        /// links (OnPreRender).
        /// </summary>
        private const string EditTemplateControlKey = "EditTemplate";

        /// <summary>
        /// "key=" prefix of the theme part of an editor link; the theme value follows it.
        /// </summary>
        private const string IDQueryStringKey = "id=";

        /// <summary>
        /// "key=" prefix of the editor type. Alone it opens the article details template; each
        /// suffix below names the other template kinds.
        /// </summary>
        private const string tmpEditorQueryStringKey = "tmpeditor=";
        private const string tmpEditorQueryStringKeyECS = "ECS";
        private const string tmpEditorQueryStringKeyEDT = "EDT";
        private const string tmpEditorQueryStringKeyEDL = "EDL";
        private const string tmpEditorQueryStringKeyEDR = "EDR";
        private const string tmpEditorQueryStringKeyEDGS = "EDGS";
        private const string tmpEditorQueryStringKeyEH = "EH";

        /// <summary>
        /// Script fragments of the custom-field filter rows (OnPreRender). A full load adds each
        /// filter control's client ID to cfActionValueExcludeFromEDNmultinput, the list that an
        /// async postback publishes whole.
        /// </summary>
        private const string CustomFieldFilterJSDocumentReady = "$(document).ready(function () {";
        private const string CustomFieldFilterJSDocumentReadyEnd = "});";
        private const string CustomFieldFilterTextBoxJS = "window.cfActionValueExcludeFromEDNmultinput = (window.cfActionValueExcludeFromEDNmultinput ? window.cfActionValueExcludeFromEDNmultinput + ',' : '') + '";
        private const string CustomFieldFilterTextBoxJSExtend = "';";
        private const string CustomFieldFilterTagCloudSelectJSExtend = "';";

        /// <summary>
        /// Logical operators of the custom-field filter rows (key = value stored with the filter,
        /// value = text shown).
        /// </summary>
        private static readonly Dictionary<string, string> logicalOperatorOptions = new Dictionary<string, string>
        {
            { "AND", "And" },
            { "OR", "Or" }
        };

        /// <summary>
        /// The logical operators the save accepts: the same entries as the options offered.
        /// </summary>
        private static readonly Dictionary<string, string> acceptedLogicalOperators = logicalOperatorOptions;

        /// <summary>
        /// Link-to-articles choices that ValidateFilterSelection handles.
        /// </summary>
        private static readonly Dictionary<string, string> linkToArticlesOptions = new Dictionary<string, string>
        {
            { "possible", "Where possible" },
            { "all", "All" }
        };

        #endregion

        #region Page setup hooks

        /// <summary>
        /// On the first load, fills the portal sharing list with the site's portals and selects
        /// the module's saved sharing portals, which LoadPortalSharing put in sharingPortalIds. The
        /// list keeps its items in view state on postbacks.
        /// </summary>
        private void PrepareSettingsPage()
        {
            if (!IsPostBack)
            {
                foreach (KeyValuePair<int, string> portal in SettingsDB.GetPortals())
                {
                    ListItem item = new ListItem(portal.Value, portal.Key.ToString());
                    item.Selected = sharingPortalIds.Contains(portal.Key);
                    lbSharingPortalID.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// First load: offers the categories whose articles the article filter lists (the
        /// portal's, or the sharing portals'), in tree order and indented by level, after the
        /// markup's "0" item (no category); and the portal's categories that the module can be
        /// bound to.
        /// </summary>
        private void Post_CategoryTab_Setup()
        {
            Func<CategoryShort, ListItem> categoryItem = category => new ListItem(new string('-', category.Level * 2) + category.CategoryName, category.CategoryID.ToString());
            ddlCategoryIDListFilterByArticle.Items.AddRange(CategoryDB.GetCategories(DataAccess.ContentPortals(PortalId, sharingPortalIds)).Select(categoryItem).ToArray());
            ddlCatogoryBound.Items.AddRange(CategoryDB.GetCategoriesByPortal(PortalId).Select(categoryItem).ToArray());
        }

        private void Post_AdvancedArticleTab_Setup(int? moduleId)
        {
            // The advanced article section is filled by its settings-source handler.
        }

        private void Post_PaidContetTab_Setup(bool portalLevelEditable)
        {
            // The paid content section is filled and locked by its settings-source handler.
        }

        private void Post_Gallery_TabSetup()
        {
            // The gallery section is set up by Page_Load and the gallery type handler.
        }

        private void Post_Portal_Settings()
        {
            // In general-settings mode DisableAllSettingsSources loads the portal values next.
        }

        private void Post_PaidContetTab_Settings()
        {
            // A new module gets its paid content values from EnableAllSettingsSources.
        }

        /// <summary>
        /// End of the setup of a request that is not a csei save. The SEO character list shows the
        /// portal's pairs for a module without stored settings too (Page_Load sets the portal only
        /// for a stored one).
        /// </summary>
        private void Post_Settings_Setup()
        {
            odsGetCharList.SelectParameters[0].DefaultValue = PortalId.ToString();
        }

        #endregion

        #region Settings mode and sources

        /// <summary>
        /// True when the module follows the general (portal) settings as a whole: stored so and
        /// not switched to this module's own settings ("1") on the page.
        /// </summary>
        private bool UsesGeneralSettings(SettingsController.NewsModuleSettings ms)
        {
            return ms.UseGeneralSettingsAll && rblSettingsMode.SelectedValue != "1";
        }

        /// <summary>
        /// Stores the 22 section sources of the module after its settings row was written: a
        /// section follows the portal unless its list holds "1". A module that follows the general
        /// settings takes every section from the portal. Null is the portal scope, which has no
        /// section sources.
        /// </summary>
        private void SaveAdditionalSettings(int? moduleId)
        {
            if (!moduleId.HasValue)
            {
                return;
            }

            SettingsController.NewsPortalSettings portal = settingsController.GetPortalSettings(PortalId, false);
            if (portal == null)
            {
                portal = new SettingsController.NewsPortalSettings();
            }

            // The row is read back as SaveSettings wrote it, so only the source flags change.
            SettingsController.NewsModuleSettings ms = settingsController.GetModuleSettings(portal, moduleId.Value);
            if (ms == null)
            {
                return;
            }

            bool allFromPortal = UsesGeneralSettings(ms);
            ms.PerformanceSettingsPMSource = allFromPortal || rblPerformanceSettingsSource.SelectedValue != "1";
            ms.PermissionsPMSource = allFromPortal || rblPermisionsSource.SelectedValue != "1";
            ms.MainDisplayPMSource = allFromPortal || rblMainDisplaySettingsSource.SelectedValue != "1";
            ms.ArticlePMSource = allFromPortal || rblArticleSettingsSource.SelectedValue != "1";
            ms.CommentsPMSource = allFromPortal || rblCommentSettingsSource.SelectedValue != "1";
            ms.ArticleImagePMSource = allFromPortal || rblArticleImageSettingsSource.SelectedValue != "1";
            ms.ImageInPostPMSource = allFromPortal || rblImageInPostSettingsSource.SelectedValue != "1";
            ms.LanraVexGalleryIntegrationPMSource = allFromPortal || rblLanraVexGalleyIntegrationSettingsSource.SelectedValue != "1";
            ms.ThemePMSource = allFromPortal || rblThemeSettingsSource.SelectedValue != "1";
            ms.AdvancedArticlePMSource = allFromPortal || rblAdvancedArticleSettingsSource.SelectedValue != "1";
            ms.PaidContetPMSource = allFromPortal || rblPaidContentSettingsSource.SelectedValue != "1";
            ms.RelatedArticlesPrintRSSPMSource = allFromPortal || rblRelatedPrintRSSSetingsSource.SelectedValue != "1";
            ms.ContentFormatingPMSource = allFromPortal || rblContentFormationSettingsSource.SelectedValue != "1";
            ms.ImageUploadPMSource = allFromPortal || rblImageUploadSettingsSource.SelectedValue != "1";
            ms.ArticleRatingApprovePMSource = allFromPortal || rblArticleRatingApproveSettingSource.SelectedValue != "1";
            ms.SocialSharingPMSource = allFromPortal || rblSocialSharing.SelectedValue != "1";
            ms.DNNSearchIntegrationPMSource = allFromPortal || rblDNNSearchIntegrationSettingsSource.SelectedValue != "1";
            ms.AuthorsProfilePMSource = allFromPortal || rblAuthorProfiles.SelectedValue != "1";
            ms.ImportedRSSPMSource = allFromPortal || rblImportedRSSArticles.SelectedValue != "1";
            ms.CustomFieldsPMSource = allFromPortal || rblCustomFieldSettings.SelectedValue != "1";
            ms.CanonicalURLPMSource = allFromPortal || rblCanonicalURLsSettings.SelectedValue != "1";
            ms.MetaAndStructuredDataPMSource = allFromPortal || rblMetaAndStructuredDataSettings.SelectedValue != "1";
            ms.InsertUpdateNewsModuleSettings(ms);
        }

        /// <summary>
        /// Shows the block that tells the page follows the general settings while the mode list
        /// holds anything but "1" (this module's own settings). While the settings form is hidden
        /// the block carries the deactivation notice (Page_Load) and is left alone. The page has no
        /// icons of its own.
        /// </summary>
        private void setLabelVisibilityAndIcons()
        {
            if (pnlAllSettings.Visible)
            {
                pnlUseGeneralSettingsAll.Visible = rblSettingsMode.SelectedValue != "1";
            }
        }

        /// <summary>
        /// Without icons of its own, the page only brings the general-settings block in line with
        /// the mode.
        /// </summary>
        private void setGeneralIcons()
        {
            setLabelVisibilityAndIcons();
        }

        /// <summary>
        /// Shows or hides the save buttons of the top toolbar. The save, save-and-close and cancel
        /// buttons at the bottom of the form and the close link always stay.
        /// </summary>
        private void setToolBarButtonsVisibility(bool visible)
        {
            btnSave.Visible = visible;
            btnSaveAndClose.Visible = visible;
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Binds gvUserPremissions to the user permissions of the portal (null) or of the module.
        /// </summary>
        private void BindUserAndGroupPermissions(int? moduleId)
        {
            using (var userPermissions = new PermissionsController().GetUserPermissions(PortalId, moduleId))
            {
                gvUserPremissions.DataSource = userPermissions;
                gvUserPremissions.DataBind();
            }
        }

        /// <summary>
        /// Refills the user permission grid, so that a user just added shows.
        /// </summary>
        private void FillPremissionsGrid(int? moduleId)
        {
            BindUserAndGroupPermissions(moduleId);
        }

        /// <summary>
        /// Locks the administrator role's row of gvRolePremissions, just bound for the portal
        /// (null) or the module: every right checked and not editable. SavePermissions stores the
        /// administrator with add-to-all and show-all whatever the row shows.
        /// </summary>
        private void disableModuleSettingsCheckBoxIfAdminPortalSetting(int? moduleId)
        {
            string[] checkBoxIds = { "SubmitArticleCheck", "DocumentDownloadCheck", "AddEditCategoriesCheck", "AllowToCommentCheck", "ApproveCommentCheck", "AccessPaidContentCheck", "EventRegistrationCheck" };
            // The other options of both groups are locked too: a group whose checked option is
            // disabled posts no value, and Mono then refuses every enabled option of it on postback.
            string[] radioButtonIds = { "rbnAddArticleAll", "rbnShowCategoryAll", "rbnAddArticleSelected", "rbnAddToCategoryChkCheck", "rbnShowCategorySelected", "rbnShowCategoryNone" };

            foreach (GridViewRow row in gvRolePremissions.Rows)
            {
                HiddenField hfRoleId = row.FindControl("hfnRoleID") as HiddenField;
                if (hfRoleId == null || hfRoleId.Value != PortalSettings.AdministratorRoleId.ToString())
                {
                    continue;
                }

                foreach (string id in checkBoxIds)
                {
                    CheckBox cb = row.FindControl(id) as CheckBox;
                    if (cb != null)
                    {
                        cb.Checked = true;
                        cb.Enabled = false;
                    }
                }

                foreach (string id in radioButtonIds)
                {
                    RadioButton rb = row.FindControl(id) as RadioButton;
                    if (rb != null)
                    {
                        rb.Checked = id.EndsWith("All");
                        rb.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called when portal sharing changes (null = no sharing). Both permission grids were
        /// bound again for the permission source the caller just set, by
        /// rblPermisionsSource_SelectedIndexChanged.
        /// </summary>
        private void EnableElementsInSharedPortals(List<int> portalIds)
        {
        }

        #endregion

        #region Themes, gallery and social sharing

        /// <summary>
        /// Details twin of ddlArticleListFolder_SelectedIndexChanged: refills the details template
        /// lists and the details display styles from the theme chosen in ddlArticleDetailsTheme.
        /// </summary>
        protected void ddlArticleDetailsFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlArticleDetailsTemplate.Items.Clear();
            ddlDetailsDocumentsTemplate.Items.Clear();
            ddlDetailsLinksTemplate.Items.Clear();
            ddlDetailsRelatedArticlesTemplate.Items.Clear();
            ddlArticleCommentsTheme.Items.Clear();

            string themeFolder = ddlArticleDetailsTheme.SelectedValue;

            // Adds the .ascx files of one template folder of the theme; the value carries the
            // prefix when the template lives in a shared subfolder.
            Action<DropDownList, string, string> addTemplates = (list, subFolder, valuePrefix) =>
            {
                DirectoryInfo folder = new DirectoryInfo(Server.MapPath(themeFolder + "/" + subFolder));
                if (folder.Exists)
                {
                    foreach (FileInfo file in folder.GetFiles().Where(f => f.Name.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase)))
                    {
                        list.Items.Add(new ListItem(file.Name, valuePrefix + file.Name));
                    }
                }
            };

            if (new DirectoryInfo(Server.MapPath(themeFolder + "/DetailsView")).Exists)
            {
                addTemplates(ddlArticleDetailsTemplate, "DetailsView", "");
                addTemplates(ddlDetailsDocumentsTemplate, "DetailsDocuments", "");
                addTemplates(ddlDetailsLinksTemplate, "DetailsLinks", "");
                addTemplates(ddlDetailsRelatedArticlesTemplate, "DetailsRelatedArticles", "");

                // As for the list: a NativeComments folder replaces the theme's own comments
                // templates, and its values keep the folder prefix.
                if (new DirectoryInfo(Server.MapPath(themeFolder + "/NativeComments")).Exists)
                {
                    addTemplates(ddlArticleCommentsTheme, "NativeComments", "NativeComments/");
                }
                else
                {
                    addTemplates(ddlArticleCommentsTheme, "DetailsComments", "");
                }
            }

            // A style value is "*" + file name; the empty value stands for no default style.
            ddlArticleDetailsDisplayStyle.Items.Clear();
            ddlArticleDetailsDisplayStyle.Items.Add(new ListItem("[none]", ""));
            DirectoryInfo stylesFolder = new DirectoryInfo(Server.MapPath(themeFolder + "/_Styles"));
            if (stylesFolder.Exists)
            {
                foreach (FileInfo file in stylesFolder.GetFiles("*.css"))
                {
                    ddlArticleDetailsDisplayStyle.Items.Add(new ListItem(file.Name, "*" + file.Name));
                }
            }
        }

        private void HideNailthumbGallery()
        {
            // The thumbnail (lightbox) gallery panel is hidden by the caller already.
        }

        /// <summary>
        /// Marks the gallery width box, which the layout handler has just reset, for editing.
        /// </summary>
        private void PaintYellowForEdit()
        {
            tbxGalleryWidth.Style["background-color"] = "yellow";
        }

        /// <summary>
        /// Last step of rblSocialSharing_SelectedIndexChanged: the account lists can be used only
        /// for a network whose token was just loaded.
        /// </summary>
        private void UpdateSocialSharingControls()
        {
            ddlFacebookAccounts.Enabled = !string.IsNullOrEmpty(hfFacebookAccessToken.Value);
            ddlLinkedInAccounts.Enabled = !string.IsNullOrEmpty(hfLinkedInAccessToken.Value);
        }

        #endregion
    }
}
