/*
 * Handles postback events of the module's settings editor for template lists, portal sharing and
 * galleries. A theme change rebuilds the template and stylesheet dropdowns by scanning the
 * selected theme's subfolders for .ascx and .css files. A view-type change resets the category
 * options and then reruns those scans. Choosing sharing portals locks the permission and article
 * settings sources and rebuilds the canonical-link instance list from the current and shared
 * portals. Gallery handlers switch which panels and lightbox options show, and two save methods
 * copy form values into settings objects, pass them to their controllers and send any exception to
 * SavePartFailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Web.UI.WebControls;
using System.Xml;

using DotNetNuke;
using DotNetNuke.Security.Roles;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Exceptions;

using EvriRen.Modules.LanraVexnews.Library;
using EvriRen.Modules.LanraVexNews.Common.Settings;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : AdminModuleBase
    {
        #region Events

        /// <summary>
        /// Rebuilds every template dropdown and the stylesheet dropdown for the theme chosen in
        /// ddlArticleListTheme, whose value serves as the virtual path prefix for every folder
        /// scanned here. Other handlers also call it directly after changing the view or the theme
        /// settings source, because which list-view files qualify depends on those controls.
        /// </summary>
        protected void ddlArticleListFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All five template lists are emptied first, so a theme without a ListView folder
            // leaves them all empty instead of showing entries from the last theme.
            ddlArticleListTemplate.Items.Clear();
            ddlListDocumentsTemplate.Items.Clear();
            ddlListLinksTemplate.Items.Clear();
            ddlListRelatedArticlesTemplate.Items.Clear();
            ddlListCommentsTemplates.Items.Clear();

            // Every template folder lookup sits inside this check, so a missing ListView folder
            // also skips the documents, links, related-article and comment folders, even if they
            // exist.
            DirectoryInfo objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/ListView"));
            if (objDirektory.Exists)
            {
                IEnumerable<FileInfo> files = null;
                #region ViewPage 0
                // When the theme settings source is "2" and the page is not editing general
                // settings, this filter wins over the view type. Only ViewPage and
                // AllCategoriesListView controls are offered.
                if (rblThemeSettingsSource.SelectedValue == "2" && !GetInGeneralSettingsFlag())
                {
                    // Matching is by substring in the file name, so "MyViewPage2.ascx" qualifies
                    // as well as "ViewPage.ascx". The .ascx suffix check is case-sensitive.
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") && (file.Name.Contains("ViewPage") || file.Name.Contains("AllCategoriesListView")) select file;
                }
                // select all files if grid is selected
                else if (ddlSelectArticleDisplayView.SelectedValue == "Grid")
                {
                    // Grid view offers only controls whose names contain "ListGridView". If no
                    // branch applies, files stays null and the list template dropdown stays empty.
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") && file.Name.Contains("ListGridView") select file;
                }
                // select all files if catalog view is selected
                else if (ddlSelectArticleDisplayView.SelectedValue == "CatalogView")
                {
                    // Catalog view offers only AllCategoriesListView controls, the same family the
                    // first branch also allows.
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") && file.Name.Contains("AllCategoriesListView") select file;
                }
                #endregion
                // get all files
                if (files != null && files.Any())
                {
                    // Text and value are both the bare file name, so the saved setting is relative
                    // to the theme's ListView folder.
                    foreach (FileInfo file in files)
                    {
                        ddlArticleListTemplate.Items.Add(new ListItem(file.Name, file.Name));
                    }
                }
                // documents templates
                objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/ListDocuments"));
                if (objDirektory.Exists)
                {
                    // Unlike the list view, the documents, links and related-article folders are
                    // not filtered by view. Every .ascx file in them is offered.
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") select file;
                    foreach (FileInfo file in files)
                    {
                        // As with the list templates, the value is only the file name, relative to
                        // ListDocuments.
                        ddlListDocumentsTemplate.Items.Add(new ListItem(file.Name, file.Name));
                    }
                }
                //links templates
                objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/ListLinks"));
                if (objDirektory.Exists)
                {
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") select file;
                    foreach (FileInfo file in files)
                    {
                        // Link templates are stored by bare name, relative to ListLinks.
                        ddlListLinksTemplate.Items.Add(new ListItem(file.Name, file.Name));
                    }
                }
                // related articles templates
                objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/RelatedArticles"));
                if (objDirektory.Exists)
                {
                    files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") select file;
                    foreach (FileInfo file in files)
                    {
                        // Related-article templates are stored by bare name, relative to
                        // RelatedArticles.
                        ddlListRelatedArticlesTemplate.Items.Add(new ListItem(file.Name, file.Name));
                    }
                }

                // comments templates
                DirectoryInfo commentsDirectory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/NativeComments"));
                // NativeComments takes precedence. When that folder exists, the ListComments
                // folder is never read, so only one comment template family is ever offered for a
                // theme.
                if (commentsDirectory.Exists)
                {
                    objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/NativeComments"));
                    if (objDirektory.Exists)
                    {
                        files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") select file;
                        foreach (FileInfo file in files)
                        {
                            // Values from NativeComments keep their subfolder, for example
                            // "NativeComments/Default.ascx", while ListComments entries below are
                            // bare names. Consumers of the saved value can therefore tell the two
                            // families apart.
                            ddlListCommentsTemplates.Items.Add(new ListItem(file.Name, "NativeComments/" + file.Name));
                        }
                    }
                }
                else
                {
                    objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/ListComments"));
                    if (objDirektory.Exists)
                    {
                        files = from file in objDirektory.GetFiles() where file.Name.EndsWith(".ascx") select file;
                        foreach (FileInfo file in files)
                        {
                            // Bare file names here mean a saved value without a slash refers to
                            // the ListComments folder.
                            ddlListCommentsTemplates.Items.Add(new ListItem(file.Name, file.Name));
                        }
                    }

                }

            }
            // selecting supported CSS files for default style file select
            ddlArticleListDisplayStyle.Items.Clear();
            // The "[none]" entry has an empty value and is always first, so the dropdown is never
            // empty even when the theme has no _Styles folder.
            ddlArticleListDisplayStyle.Items.Add(new ListItem("[none]", ""));
            // The stylesheet list is rebuilt outside the ListView check, so it refreshes even for
            // themes that have no list templates.
            objDirektory = new DirectoryInfo(Server.MapPath(ddlArticleListTheme.SelectedValue + "/_Styles"));
            if (objDirektory.Exists)
            {
                foreach (FileInfo file in objDirektory.GetFiles("*.css"))
                {
                    // The value is the file name with a leading asterisk, while the text is the
                    // plain name. For example, "blue.css" is shown as "blue.css" and stored as
                    // "*blue.css".
                    ddlArticleListDisplayStyle.Items.Add(new ListItem(file.Name, "*" + file.Name));
                }
            }

        }

        /// <summary>
        /// Switches the category options to fit the chosen article view, then rebuilds the template
        /// lists because the list-view filter depends on the view.
        /// </summary>
        protected void ddlSelectArticleDisplayView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // controls - display settings
            if (ddlSelectArticleDisplayView.SelectedValue == "CatalogView")
            {
                // Catalog view forces "display all categories" on and locks it. It also clears and
                // locks the AND-by-category option and turns off automatic child categories.
                rowCatalogCategories.Visible = true;
                cbDisplayAllCategories.Checked = true;
                cbAutoAddCatChilds.Checked = false;
                cbDisplayAllCategories.Enabled = false;
                cbUseANDOperatorByCategory.Enabled = false;
                cbUseANDOperatorByCategory.Checked = false;
            }
            else
            {
                rowCatalogCategories.Visible = false;
                // Leaving catalog view drops any binding to a category and falls back to
                // displaying all categories. If the binding was not set, the display-all choice is
                // left as it was.
                if (cbBoundModuleToCategory.Checked)
                {
                    cbBoundModuleToCategory.Checked = false;
                    cbDisplayAllCategories.Checked = true;
                }

                // Outside catalog view, both category checkboxes become editable again.
                cbDisplayAllCategories.Enabled = true;
                cbUseANDOperatorByCategory.Enabled = true;
            }
            // checking relations to categories
            cbBoundModuleToCategory_CheckedChanged(null, null);
            // repopulating supported templates
            ddlArticleListFolder_SelectedIndexChanged(sender, e);
            // Called after the list handler so both the list and the details template dropdowns
            // reflect the new view in the same postback.
            ddlArticleDetailsFolder_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Turns the portal selection into sharingPortalIds, then locks or unlocks the settings
        /// sources that sharing depends on and rebuilds the canonical-link instance list.
        /// </summary>
        protected void btnSharingPortal_Click(object sender, EventArgs e)
        {
            // getting selected values
            this.sharingPortalIds.Clear();
            // sharingPortalIds later drives the list of shared news instances.
            int sharingPortalId;
            // With nothing selected the list stays empty, which leads to the non-sharing branch
            // below.
            if (lbSharingPortalID.SelectedIndex != -1)
            {
                foreach (ListItem item in lbSharingPortalID.Items)
                {
                    // Items whose value is not an integer are skipped silently, not reported.
                    if (item.Selected && int.TryParse(item.Value, out sharingPortalId))
                    {
                        sharingPortalIds.Add(sharingPortalId);
                    }
                }
                // if only current protal is choosen than clean up selection
                if (sharingPortalIds.Count == 1 && sharingPortalIds[0] == this.PortalId)
                {
                    // A selection of only the current portal counts as no sharing. For example,
                    // with PortalId 0, selecting just portal 0 leaves the list empty and takes the
                    // else branch. The current portal mixed with others is kept.
                    sharingPortalIds.RemoveAt(0);
                }
            }
            // Any remaining portal id means sharing is on, so both the permissions source and the
            // article settings source are forced to "1". Their first choice is disabled so they
            // cannot be switched back while sharing.
            if (sharingPortalIds.Count > 0)
            {
                this.PortalSharingIsSelected = true;
                rblPermisionsSource.SelectedValue = "1";
                // The handler is invoked by hand because setting SelectedValue in code does not
                // raise SelectedIndexChanged.
                rblPermisionsSource_SelectedIndexChanged(sender, e);
                rblPermisionsSource.Items[0].Enabled = false;

                rblArticleSettingsSource.SelectedValue = "1";
                rblArticleSettingsSource_SelectedIndexChanged(sender, e);
                // The value is set before Items[0] is disabled, so the control never ends up with
                // the disabled item selected.
                rblArticleSettingsSource.Items[0].Enabled = false;

                // hide contorl that should not be changed
                EnableElementsInSharedPortals(sharingPortalIds);

                // Hide tags of other portals
                if (cbFilterArticlesByTags.Checked)
                    LoadTagCloud(0, this.tagPageSize, GetTagSortKey());
            }
            else
            {
                // Clearing the selection also drops a lone current-portal choice, so the list box
                // matches the empty sharingPortalIds.
                lbSharingPortalID.ClearSelection();
                rblPermisionsSource.SelectedValue = "1";
                rblPermisionsSource_SelectedIndexChanged(sender, e);
                // The permissions source is reset to "1" but unlocked. The article settings source
                // is only unlocked, and its current value is kept.
                rblPermisionsSource.Items[0].Enabled = true;

                // Items[0] of the article settings source is re-enabled here so it can be chosen
                // again once sharing is off.
                rblArticleSettingsSource.Items[0].Enabled = true;

                // hide contorl that should not be changed
                EnableElementsInSharedPortals(null);

                // Show Tags from all protal on list
                if (cbFilterArticlesByTags.Checked)
                    LoadTagCloud(0, this.tagPageSize, GetTagSortKey());
            }
            // caninical link 
            // repopulating list for link to specific news instance
            this.ddlCanonicalLinksNewsInstance.Items.Clear();
            // "-1" is the entry for the current module instance; other entries carry
            // "tabId:moduleId".
            this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem(this.Currentmoduleinstance, "-1"));

            // get instances from current portal
            List<EvriRen.Modules.LanraVexNews.Common.Settings.WhereToOpenInfo> conectedNewsInstances = SettingsDB.GetNewsInstances(base.PortalId, this.sharingPortalIds);
            // Each entry reads "TabName - ModuleTitle (ModuleID)" with value "tabId:moduleId". For
            // example, tab 55 and module 412 give the value "55:412".
            foreach (EvriRen.Modules.LanraVexNews.Common.Settings.WhereToOpenInfo newsInstance in conectedNewsInstances)
            {
                this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem(newsInstance.TabName + " - " + newsInstance.ModuleTitle + " (" + newsInstance.ModuleID + ")", newsInstance.TabID.ToString() + ":" + newsInstance.ModuleID.ToString()));
            }

            // get instances from shared portals
            if (sharingPortalIds != null && sharingPortalIds.Count > 0)
            {
                // Each shared portal is queried on its own with the single-argument overload,
                // after the combined call above. Its instances are appended in the order of
                // sharingPortalIds.
                foreach (int sharedPortalId in sharingPortalIds)
                {
                    conectedNewsInstances = SettingsDB.GetNewsInstances(sharedPortalId);
                    foreach (EvriRen.Modules.LanraVexNews.Common.Settings.WhereToOpenInfo newsInstance in conectedNewsInstances)
                    {
                        this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem(newsInstance.TabName + " - " + newsInstance.ModuleTitle + " (" + newsInstance.ModuleID + ")", newsInstance.TabID.ToString() + ":" + newsInstance.ModuleID.ToString()));
                    }
                }
            }

        }


        #endregion

        // gallery | chameleon - when theme is changed populate themes list
        protected void ddlChameleonGalleryThemeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the style choices for the selected Chameleon theme from that theme's
            // Themes.xml.
            this.ddlChameleonGalleryThemeSelectStyling.Items.Clear();
            // The file is looked up at _ControlPath/Gallery/Chameleon/<selected theme>/Themes.xml,
            // mapped to a physical path.
            string themeFile = Server.MapPath(_ControlPath + "/Gallery/Chameleon/" + ddlChameleonGalleryThemeSelect.SelectedValue + "/Themes.xml");
            if (System.IO.File.Exists(themeFile))
            {
                List<ListItem> complete = new List<ListItem>();
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by Themes.xml are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(themeFile);
                // The XPath matches Theme elements at any depth below Options, which in turn may
                // sit at any depth below ROOT.
                XmlNodeList xmlNodes = xmlDoc.SelectNodes("//ROOT//Options//Theme");
                if (xmlNodes.Count > 0)
                {
                    foreach (XmlNode node in xmlNodes)
                    {
                        // Theme nodes that lack either the Name or the Value attribute are
                        // skipped, so a partly filled file still loads the valid entries.
                        if (node.Attributes["Value"] != null && node.Attributes["Name"] != null)
                        {
                            complete.Add(new ListItem(node.Attributes["Name"].Value, node.Attributes["Value"].Value));
                        }
                    }
                }
                // The collected items are bound as the data source, so a file with no usable Theme
                // nodes leaves an empty but enabled dropdown.
                ddlChameleonGalleryThemeSelectStyling.DataSource = complete;
                ddlChameleonGalleryThemeSelectStyling.DataBind();
                ddlChameleonGalleryThemeSelectStyling.Enabled = true;
                // The return skips the disable below, which a theme without Themes.xml gets.
                return;
            }
            // Reached only when Themes.xml is missing. The emptied dropdown is disabled so no
            // stale style can be chosen.
            ddlChameleonGalleryThemeSelectStyling.Enabled = false;
        }

        // gallery | change gallery type
        protected void ddlGalleryDisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the panels and rows for the chosen gallery type and restricts the lightbox
            // options each type supports. Index 4 is used, so rblGalleryLightbox needs at least
            // five items.
            if (ddlGalleryDisplayType.SelectedValue == GalleryDisplayTypes.CHAMELEON)
            {
                pnlChameleonGallery.Visible = true;
                pnlLightboxGallery.Visible = false;
                // Only the Chameleon branch calls HideNailthumbGallery. The other branches leave
                // that gallery's controls as they were.
                HideNailthumbGallery();
                pnlGravityGallerySettings.Visible = false;
                trGalleryLightboxSelection.Visible = true;
                tblCommonGallerySettings.Visible = true;
                // light box enable
                this.rblGalleryLightbox.Items[2].Enabled = true;
                // Chameleon allows lightbox option 2 but not 3 or 4. The selection is reset to "0"
                // so a now-disabled choice cannot stay selected.
                this.rblGalleryLightbox.Items[3].Enabled = false;
                this.rblGalleryLightbox.Items[4].Enabled = false;
                this.rblGalleryLightbox.SelectedValue = "0";
                // supported options
                trFixedResponsiveLayoutTypeSelect.Visible = true; ;
            }
            else if (ddlGalleryDisplayType.SelectedValue == GalleryDisplayTypes.LIGHTBOX)
            {
                pnlChameleonGallery.Visible = false;
                pnlLightboxGallery.Visible = true;
                pnlGravityGallerySettings.Visible = false;
                trGalleryLightboxSelection.Visible = true;
                tblCommonGallerySettings.Visible = true;
                // light box enable
                this.rblGalleryLightbox.Items[2].Enabled = false;
                // Lightbox galleries disable options 2, 3 and 4, which leaves only the first two
                // items selectable.
                this.rblGalleryLightbox.Items[3].Enabled = false;
                this.rblGalleryLightbox.Items[4].Enabled = false;
                this.rblGalleryLightbox.SelectedValue = "0";
                // visible
                trDisplayItemDescriptionLightBox.Visible = true;
                trDisplayItemTitleLightBox.Visible = true;
                trLightboxGalleryResizeMethod.Visible = true;
                trFixedResponsiveLayoutTypeSelect.Visible = true;
                trGalleryJpegQuality.Visible = true;
            }
            else if (ddlGalleryDisplayType.SelectedValue == GalleryDisplayTypes.GRAVITY)
            {
                pnlChameleonGallery.Visible = false;
                pnlLightboxGallery.Visible = false;
                pnlGravityGallerySettings.Visible = true;
                trGalleryLightboxSelection.Visible = true;
                // Gravity hides the common gallery settings table, unlike every other type, and
                // enables lightbox options 2 and 4.
                tblCommonGallerySettings.Visible = false;
                // light box enable
                this.rblGalleryLightbox.Items[2].Enabled = true;
                this.rblGalleryLightbox.Items[3].Enabled = false;
                this.rblGalleryLightbox.Items[4].Enabled = true;
                this.rblGalleryLightbox.SelectedValue = "0";
                // supported options
                trFixedResponsiveLayoutTypeSelect.Visible = true;
            }
            else
            {
                // Any other type value uses the lightbox panel but hides lightbox selection and
                // the rows tied to it. The rblGalleryLightbox items and selection are left
                // unchanged.
                pnlChameleonGallery.Visible = false;
                pnlLightboxGallery.Visible = true;
                pnlGravityGallerySettings.Visible = false;
                trGalleryLightboxSelection.Visible = false;
                tblCommonGallerySettings.Visible = true;
                // visible
                trDisplayItemDescriptionLightBox.Visible = false;
                trDisplayItemTitleLightBox.Visible = false;
                trLightboxGalleryResizeMethod.Visible = false;
                trFixedResponsiveLayoutTypeSelect.Visible = false;
                trGalleryJpegQuality.Visible = false;
            }
        }

        protected void ddlChameleonGalleryHeightType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Height type "0" shows the responsive main-image height row and enables
            // rvtbxGalleryHeight. Any other value hides the row and disables it.
            if (ddlChameleonGalleryHeightType.SelectedValue == "0")
            {
                trChameleonResponsiveMainImageHeight.Visible = true;
                rvtbxGalleryHeight.Enabled = true;
            }
            else
            {
                trChameleonResponsiveMainImageHeight.Visible = false;
                rvtbxGalleryHeight.Enabled = false;
            }

        }

        /// <summary>
        /// Switches the page into general-settings editing. It unlocks every settings panel and
        /// replays the handlers that decide control visibility, so the page reflects the new mode
        /// in the same postback.
        /// </summary>
        protected void lbEnableEditPortalSettings_Click(object sender, EventArgs e)
        {
            SetInGeneralSettingsFlag(true);
            // "1" in the hidden field marks the page as editing the general settings, as the flag;
            // it keeps that state across postbacks.
            hfIsInGeneralSettings.Value = "1";
            // These panels are enabled one by one. A panel added to the page must also be listed
            // here, or it stays locked in general-settings mode.
            pnlPerformanceSettingsTable.Enabled = true;
            pnlPermissionsSettings.Enabled = true;
            pnlMainDisplaySettigsTable.Enabled = true;
            pnlArticleSettingsTable.Enabled = true;
            pnlArticleImageSettingsSourceTable.Enabled = true;
            pnlImageUploadSettingsSourceTable.Enabled = true;
            pnlCommentsSettingsTable.Enabled = true;
            pnlImageInPostSettingsSourceTable.Enabled = true;
            pnlLanraVexGalleyIntegrationSettingsSourceTable.Enabled = true;
            pnlAdvancedArticleSettingsSourceTable.Enabled = true;
            pnlPaidContentSettingsSourceTable.Enabled = true;
            pnlRelatedPrintRSSSetingsSourceTable.Enabled = true;
            pnlContentFormationSettingsSourceTable.Enabled = true;
            pnlSeoURLSettingsSourceTable.Enabled = true;
            pnlArticleRatingApprovalSettingsTable.Enabled = true;
            pnlGoogleMapsSettingsSourceTable.Enabled = true;
            pnlThemeSettingsSourceTable.Enabled = true;
            pnlDNNSearchIntegration.Enabled = true;
            pnlAuthorProfiles.Enabled = true;
            pnlImportedRSSArticles.Enabled = true;
            pnlSocialSharing.Enabled = true;
            pnlCustomFieldSettings.Enabled = true;
            pnlCanonicalURLsSettings.Enabled = true;
            pnlMetaAndStructuredDataSettings.Enabled = true;


            // run trough all triggers to reset proper visiblility for controls
            rblPermisionsSource_SelectedIndexChanged(sender, e);
            // The view handler also rebuilds the template dropdowns, so those lists are
            // recalculated for the new mode.
            ddlSelectArticleDisplayView_SelectedIndexChanged(sender, e);
            rblThemeSettingsSource_SelectedIndexChanged(sender, e);
            // This is set again after the handlers run, so the theme settings panel ends up
            // enabled regardless of what they changed.
            pnlThemeSettingsSourceTable.Enabled = true;

            showElementPortalSharing = true;
        }


        /// <summary>
        /// Saves chameleon gallery settings for the given module
        /// </summary>
        /// <param name="moduleId"></param>
        void SaveChameleonGallerySettings(int? moduleId)
        {
            // Any exception thrown while building or saving the settings is logged and makes the
            // save report failure; the previous settings stay in place. This also covers an
            // unknown value reaching Enum.Parse.
            try
            {
                // Nothing is saved unless Chameleon is the current display type, so switching away
                // keeps the last saved Chameleon settings untouched.
                if (ddlGalleryDisplayType.SelectedValue == GalleryDisplayTypes.CHAMELEON)
                {
                    ChameleonController ctrl = new ChameleonController();
                    ChameleonController.ChameleonSettings settings = new ChameleonController.ChameleonSettings();
                    settings.PortalID = this.PortalId;
                    settings.ModuleID = moduleId;
                    settings.ArticleID = null;
                    // main image
                    if (int.TryParse(tbxGalleryWidth.Text, out gravityInstanceModuleId))
                        settings.MainImageWidth = gravityInstanceModuleId;
                    if (int.TryParse(tbxGalleryHeight.Text, out gravityInstanceModuleId))
                        settings.MainImageHeight = gravityInstanceModuleId;
                    // Enum.Parse accepts the dropdown's value as an enum name or a number. Any
                    // other text throws and ends the save through the catch.
                    settings.HeightReference = (ChameleonController.HeightReference)Enum.Parse(typeof(ChameleonController.HeightReference), ddlChameleonGalleryHeightType.SelectedValue);
                    // themes
                    settings.Theme = this.ddlChameleonGalleryThemeSelect.SelectedValue;
                    settings.ThemeStyle = this.ddlChameleonGalleryThemeSelectStyling.SelectedValue;
                    // template
                    settings.Template = ddlChameleonLayout.SelectedValue;
                    // resposinve
                    if (int.TryParse(tbxChameleonResponsiveMainImageWidth.Text, out gravityInstanceModuleId))
                        settings.ResponsiveMainImageWidth = gravityInstanceModuleId;
                    if (int.TryParse(tbxChameleonResponsiveMainImageHeight.Text, out gravityInstanceModuleId))
                        settings.ResponsiveMainImageHeight = gravityInstanceModuleId;
                    // quality
                    if (int.TryParse(this.tbChameleonJpegQuality.Text, out gravityInstanceModuleId))
                        settings.JpegQuality = gravityInstanceModuleId;
                    // resize modes
                    settings.MainImageResizeMode = (ChameleonController.MainImageResizeModeMethods)Enum.Parse(typeof(ChameleonController.MainImageResizeModeMethods), this.rblChameleonResizeMethod.SelectedValue);
                    //lightbox event
                    settings.GalleryLightbox = (GalleryLightboxType)Enum.Parse(typeof(GalleryLightboxType), rblGalleryLightbox.SelectedValue);
                    // open in gravity gallery event
                    if (cbChameleonOpenDetailsInGravityGallery.Checked)
                    {
                        settings.ShowLinkToGravityGallery = cbChameleonOpenDetailsInGravityGallery.Checked;
                        // "-1" means no Gravity instance was chosen. The link flag is still saved
                        // as true, but no tab or module id is set.
                        if (ddlChameleonGravityGalleryInstances.SelectedValue != "-1")
                        {
                            int moduleTabID = 0;
                            // The value holds "tabId,moduleId", as the Chameleon load selects it.
                            // With RemoveEmptyEntries, a value without both parts
                            // leaves instanceIdParts shorter than two, and instanceIdParts[1] then throws into the
                            // catch above.
                            string[] instanceIdParts = ddlChameleonGravityGalleryInstances.SelectedValue.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Both parts must be integers, for example "57,389" gives tab 57 and
                            // module 389. If either part fails to parse, neither id is set.
                            if (int.TryParse(instanceIdParts[0], out moduleTabID) && int.TryParse(instanceIdParts[1], out gravityInstanceModuleId))
                            {
                                settings.GravityModuleTabId = moduleTabID;
                                settings.GravityModuleModuleId = gravityInstanceModuleId;
                            }
                        }
                    }
                    else
                    {
                        // In this branch the flag is always false, and the Gravity tab and module
                        // ids are left unset.
                        settings.ShowLinkToGravityGallery = cbChameleonOpenDetailsInGravityGallery.Checked;
                    }
                    // save
                    ctrl.CalculateAndSaveSettings(settings);
                }
            }
            catch (Exception ex) { SavePartFailed(ex, "Saving chameleon gallery settings"); }
        }

        /// <summary>
        /// Saves lightbox gallery settings for the given module
        /// </summary>
        /// <param name="moduleId"></param>
        void SaveLightboxGallerySettings(int? moduleId)
        {
            try
            {
                // Unlike the Chameleon save, this one has no display-type check, so lightbox
                // settings are written whatever gallery type is selected.
                LightboxController ctrl = new LightboxController();
                LightboxController.LightboxSettings settings = new LightboxController.LightboxSettings();
                settings.PortalID = this.PortalId;
                settings.ModuleID = moduleId;
                settings.ArticleID = null;
                // size
                int tempInt = 100;
                // Each numeric field is assigned only when its text parses as an integer.
                // Otherwise the settings object's default is kept.
                if (int.TryParse(tbGalleryThumbWidth.Text, out tempInt))
                    settings.ThumbWidth = tempInt;
                if (int.TryParse(tbGalleryThumbHeight.Text, out tempInt))
                    settings.ThumbHeight = tempInt;
                if (int.TryParse(tbGalleryNuberOfColumns.Text, out tempInt))
                    settings.NumOfColumns = tempInt;
                if (int.TryParse(tbGalleryItemsPerPage.Text, out tempInt))
                    settings.ItemsPerPage = tempInt;
                if (int.TryParse(tbGalleryJpegQuality.Text, out tempInt))
                    settings.JpegQuality = tempInt;
                // visuals                
                settings.GalleryTheme = ddlGalleryTheme.SelectedValue;
                settings.ShowTitle = cbItemTitle.Checked;
                settings.ShowDescription = cbGIItemDescription.Checked;
                settings.ShowLightBoxTitle = cbGIDisplayItemTitleLightBox.Checked;
                settings.ShowLightBoxDescription = cbGIDisplayItemDescriptionLightBox.Checked;
                // resposnive
                settings.Responsive = rblFixedResponsiveLayoutTypeSelect.SelectedValue != "fixed";
                // item generate method
                settings.ThumbnailResizeMethod = (LightboxResizeMethods)Enum.Parse(typeof(LightboxResizeMethods), rblLightboxGalleryResizeMethod.SelectedValue);
                settings.GalleryLightbox = (GalleryLightboxType)Enum.Parse(typeof(GalleryLightboxType), rblGalleryLightbox.SelectedValue);
                // save
                ctrl.InsertUpdateSettings(settings);
            }
            catch (Exception ex) { SavePartFailed(ex, "Saving lightbox gallery settings"); }
        }
    }
}
