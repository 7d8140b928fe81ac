/*
 * Builds the module's settings page on every request. It first restores which collapsible settings
 * panels were open, using state strings that hidden fields carry back from the browser. On the
 * first load it fills the WebP, RSS, sitemap, gallery, theme, instance, resource, workflow and
 * forum controls from the file system, the database and the portal's news instances. It then loads
 * the portal and module settings, creating new objects marked with id -1 when nothing is stored,
 * and shows either the stored choices (first load) or the tag and article lists rebuilt from the
 * posted hidden fields (postback). The custom field template filter and its client script are set
 * up on both paths. Any exception is logged, and the close link is set after the try block.
 */
namespace EvriRen.Modules.LanraVexNews.Administration
{
    using System;
    using System.IO;
    using System.Web.UI.WebControls;
    using DotNetNuke.Entities.Tabs;
    using DotNetNuke.Entities.Users;
    using System.Linq;
    using EvriRen.Modules.LanraVexnews.Library;
    using DotNetNuke.Entities.Portals;
    using Common;
    using Common.Settings;
    using DotNetNuke.Services.Localization;
    using System.Data;
    using EvriRen.Modules.LanraVexNews.FrameworkHelpers;
    using System.Collections.Generic;
    using EvriRen.Modules.LanraVexNews.Workflows;
    using EvriRen.Modules.LanraVexNews.SimpleForumIntegration;
    using DotNetNuke.Entities.Host;
    using EvriRen.Modules.LanraVexNews.CustomFields;
    using DotNetNuke.Common;
    using DotNetNuke.Services.Url.FriendlyUrl;
    using EvriRen.Modules.LanraVexNews.LinkManager;

    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// page load
        /// </summary>
        /// <param name="sender">parameter</param>
        /// <param name="e">parameter</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the try block, so the hidden field gets the comma-separated sharing
            // portal ids even when a later step throws.
            this.hfSelectedSharingPortalID.Value = StringHelpers.ToString(this.sharingPortalIds, ',');
            // Every exception from here to the end of the block is caught and logged below, so a
            // failing step leaves the page partly filled instead of showing an error.
            try
            {
                // Runs on every request, before the panel classes are restored and before the
                // first-load or postback branch reads any control.
                this.PrepareSettingsPage();
                // Each panel's class is the base content class plus the state string its hidden
                // field posted back, so a panel the user opened or closed keeps that state across
                // postbacks. The hidden field values are appended as they are, with nothing
                // checked or trimmed.
                this.pnlPerformanceSettings.CssClass = Constants.Settings_panel_content + this.hfPerformanceSettings.Value;
                this.pnlPermissions.CssClass = Constants.Settings_panel_content + this.hfPermissionsState.Value;
                this.pnlMainDisplaySettigs.CssClass = Constants.Settings_panel_content + this.hfMainDisplaySettigsState.Value;
                this.pnlArticleSettings.CssClass = Constants.Settings_panel_content + this.hfArticleSettingsState.Value;
                this.pnlArticleImageSettingsSource.CssClass = Constants.Settings_panel_content + this.hfArticleImageSettingsSourceState.Value;
                this.pnlImageUploadSettingsSource.CssClass = Constants.Settings_panel_content + this.hfImageUploadSettingsSourceState.Value;
                this.pnlCommentSettings.CssClass = Constants.Settings_panel_content + this.hfCommentSettingsState.Value;
                this.pnlImageInPostSettingsSource.CssClass = Constants.Settings_panel_content + this.hfImageInPostSettingsSourceState.Value;
                this.pnlLanraVexGalleyIntegrationSettingsSource.CssClass = Constants.Settings_panel_content + this.hfLanraVexGalleyIntegrationSettingsSourceState.Value;
                this.pnlThemeSettingsSource.CssClass = Constants.Settings_panel_content + this.hfThemeSettingsSourceState.Value;
                this.pnlAdvancedArticleSettings.CssClass = Constants.Settings_panel_content + this.hfAdvancedArticleSettingsState.Value;
                this.pnlPaidContentSettings.CssClass = Constants.Settings_panel_content + this.hfPaidContentSettingsState.Value;
                this.pnlRelatedPrintRSSSetingsSource.CssClass = Constants.Settings_panel_content + this.hfRelatedPrintRSSSetingsSourceState.Value;
                this.pnlContentFormationSettingsSource.CssClass = Constants.Settings_panel_content + this.hfContentFormationSettingsSourceState.Value;
                this.pnlSeoURLSettings.CssClass = Constants.Settings_panel_content + this.hfSeoURLSettingsState.Value;
                this.pnlArticleRatingApprove.CssClass = Constants.Settings_panel_content + this.hfArticleRatingApprove.Value;
                this.pnlDNNSearchIntegrationMain.CssClass = Constants.Settings_panel_content + this.hfDNNSearchIntegrationState.Value;
                // The Google Maps panel is the one panel here that uses the extended content class
                // as its base.
                this.pnlGoogleMapsSettings.CssClass = Constants.Settings_panel_extended_content + this.hfGoogleMapsSettingsState.Value;
                this.pnlAuthorProfilesMain.CssClass = Constants.Settings_panel_content + this.hfAuthorProfilesState.Value;
                this.pnlImportedRSSArticlesMain.CssClass = Constants.Settings_panel_content + this.hfImportedRSSArticlesState.Value;
                this.pnlSocialSharingMain.CssClass = Constants.Settings_panel_content + this.hfSocialSharing.Value;
                this.pnlCustomFieldSettingsSource.CssClass = Constants.Settings_panel_content + this.hfCustomFields.Value;
                this.pnlCanonicalURLsSettingsSource.CssClass = Constants.Settings_panel_content + this.hfCanonicalURLs.Value;
                this.pnlMetaAndStructuredDataSettingsSource.CssClass = Constants.Settings_panel_content + this.hfMetaAndStructuredDatas.Value;
                // First-load branch: it fills all the lists and links that are not rebuilt on
                // postback, so nothing is added twice when the page posts back.
                if (!IsPostBack)
                {
                    // CheckWebpImage gets the absolute URL of a bundled webp icon and the mapped
                    // path of a version file. The WebP checkbox and the quality box are usable
                    // only when it returns true.
                    var exists = FileHelper.CheckWebpImage(UrlHelper.GetResourceAbsoluteUrl(this.Context, this.ControlPath + "/NewsCMS/Images/webp.png"), Server.MapPath(this.ControlPath + "/App_Resources/IconVersions.txt"));
                    if (exists)
                    {
                        this.cbEnableWebpImages.Enabled = true;
                        this.tbWebpImageQuality.Enabled = true;
                    }
                    else
                    {
                        // When the check fails, the box is also unchecked, so a disabled control
                        // never shows WebP as switched on.
                        this.cbEnableWebpImages.Enabled = false;
                        this.cbEnableWebpImages.Checked = false;
                        this.tbWebpImageQuality.Enabled = false;
                    }

                    // The whole settings area is hidden only for a module that is not initialized
                    // and only when the settings data check passes.
                    if (!this.isInitialized && Common.DataAccess.CheckForSettingsData(8))
                    {
                        this.pnlAllSettings.Visible = false;

                        // Superusers and members of the portal's administrator role are sent to
                        // the general settings activation URL; every other user gets a message
                        // that the settings are deactivated.
                        if (this.UserInfo.IsSuperUser || this.UserInfo.IsInRole(this.PortalSettings.AdministratorRoleName))
                        {
                            // Redirect ends the request without aborting it, so the rest of this
                            // load still runs; the browser follows the redirect.
                            this.Redirect(UrlResolve.GetActivateUrl(this.TabId, this.ModuleId, this.useAdminNoSkinUrl, new List<string> { WebEdit.UseGeneralSettingsAll }));
                        }
                        else
                        {
                            this.pnlUseGeneralSettingsAll.Visible = true;
                            // Clearing the resourcekey attribute keeps a localization lookup by
                            // key from replacing the text assigned on the next line.
                            this.lblUseGeneralSettingsAll.Attributes["resourcekey"] = string.Empty;
                            this.lblUseGeneralSettingsAll.Text = LocRes.SettingsDeactivatedNotAdmin;
                        }
                    }

                    // On first load every panel starts collapsed. These classes replace the ones
                    // set above from the hidden fields, which only matter on later postbacks.
                    this.pnlPerformanceSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlPermissions.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlMainDisplaySettigs.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlArticleSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlArticleImageSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlImageUploadSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlCommentSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlImageInPostSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlLanraVexGalleyIntegrationSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlThemeSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlAdvancedArticleSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlPaidContentSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlRelatedPrintRSSSetingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlContentFormationSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlSeoURLSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlArticleRatingApprove.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlDNNSearchIntegrationMain.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlGoogleMapsSettings.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlAuthorProfilesMain.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlImportedRSSArticlesMain.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlSocialSharingMain.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlCustomFieldSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlCanonicalURLsSettingsSource.CssClass = Constants.Settings_panel_content_hide;
                    this.pnlMetaAndStructuredDataSettingsSource.CssClass = Constants.Settings_panel_content_hide;

                    // Both connection labels take their text from the control's local resource
                    // file.
                    this.lblConectedToTwitter.Text = Localization.GetString("lblConectedToTwitter.Text", this.LocalResourceFile);
                    this.lblConectedToFacebook.Text = Localization.GetString("lblConectedToFacebook.Text", this.LocalResourceFile);

                    this.tbRSSUrl.Text = this.Request.Url.Scheme + "://" + this.Request.Url.Host;
                    // With friendly URLs on, the RSS link comes from the friendly URL provider,
                    // given the current tab and a path naming this tab, this module and the RSS
                    // control. Otherwise it is the standard navigate URL with mid and ctl
                    // parameters, prefixed by the host and given a scheme by AddHTTP. In both
                    // cases the link text and its target hold the same string.
                    if (Host.UseFriendlyUrls)
                    {
                        this.hlRSSLink.NavigateUrl = this.hlRSSLink.Text = FriendlyUrlProvider.Instance().FriendlyUrl(new TabController().GetTab(this.TabId, this.PortalId, false), "~/tabid/" + this.TabId + "/mod/" + this.ModuleId + "/ctl/RSS");
                    }
                    else
                    {
                        this.hlRSSLink.NavigateUrl = this.hlRSSLink.Text = Globals.AddHTTP(this.Request.Url.Host + Globals.NavigateURL(this.TabId, string.Empty, new string[] { "mid=" + this.ModuleId, "ctl=RSS" }));
                    }

                    // The sitemap URL is scheme, host and the resolved path sitemap
                    // folder/portal/tab/module. For portal 0, tab 55 and module 410 the path ends
                    // in /0/55/410.
                    this.hlArticleSitemap.NavigateUrl = this.hlArticleSitemap.Text = this.Request.Url.Scheme + "://" + this.Request.Url.Host + this.ResolveUrl("~/" + Constants.VirtualSitemapFolder + "/" + this.PortalId + "/" + this.TabId + "/" + this.ModuleId);
                    // The news sitemap adds the portal name as one more path segment. The name is
                    // appended as it is, with no URL encoding.
                    this.hlGoogleNewsArticleSiteMap.NavigateUrl = this.hlGoogleNewsArticleSiteMap.Text = this.Request.Url.Scheme + "://" + this.Request.Url.Host + this.ResolveUrl("~/" + Constants.VirtualSitemapFolder + "/" + this.PortalId + "/" + this.TabId + "/" + this.ModuleId + "/" + this.PortalSettings.PortalName);

                    // Theme lists and the tab setup helpers run before the data-bound lists below
                    // are filled.
                    this.LoadThemeDropDowns();
                    Post_CategoryTab_Setup();
                    Post_AdvancedArticleTab_Setup(null);
                    // The paid content setup gets true when the module is initialized or when the
                    // general settings are being edited.
                    Post_PaidContetTab_Setup(this.isInitialized || this.GetInGeneralSettingsFlag());

                    // Categories are bound with Name as the shown text and Id as the value.
                    this.ddlNewsGalleryCategorySettings.DataSource = DataAccess.GetGalleryCategories(this.PortalId);
                    this.ddlNewsGalleryCategorySettings.DataTextField = "Name";
                    this.ddlNewsGalleryCategorySettings.DataValueField = "Id";
                    this.ddlNewsGalleryCategorySettings.DataBind();
                    this.ddlNewsGalleryCategorySettings.Items.Clear();

                    if (this.ddlNewsGalleryCategorySettings.Items.Count == 0)
                    {
                        // The return value of this call is discarded; the categories are then read
                        // again and bound with the same text and value fields.
                        GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(this.PortalId);
                        this.ddlNewsGalleryCategorySettings.DataSource = DataAccess.GetGalleryCategories(this.PortalId);
                        this.ddlNewsGalleryCategorySettings.DataTextField = "Name";
                        this.ddlNewsGalleryCategorySettings.DataValueField = "Id";
                        this.ddlNewsGalleryCategorySettings.DataBind();
                    }

                    // The call gets the mapped control path, lowercased, with one folder segment
                    // replaced, and returns flags that the code below reads by index: [0] chooses
                    // the integrated or not-integrated branch, [1] and [2] choose between the
                    // integrated panel and the older-version message, and [3] picks which
                    // not-installed message is shown.
                    var integrationState = GalleryDataAccess.isGalleryInstaledIsDemo(Server.MapPath(_ControlPath).ToLowerInvariant().Replace("hsestools/modules/lanravexnews", "EvriRen/News"));
                    if (integrationState[0] == true)
                    {
                        // The integrated panel is shown when flag 0 is true and either flag 1 or
                        // flag 2 is false; when both are true, the older-version message is shown
                        // and the panel is hidden.
                        if (integrationState[1] == false || integrationState[2] == false)
                        {
                            this.lblGalleryInstalled.Visible = false;
                            // Theme files are looked up under a fixed path from the site root, not
                            // under the control path. Only .ascx files whose names start with
                            // SimplePro are listed, and a missing folder leaves the theme list
                            // empty.
                            var browserDir = new DirectoryInfo(Server.MapPath("/DesktopModules/SLCPhotoGallery/Browser/Themes/"));
                            if (browserDir.Exists)
                            {
                                foreach (var file in browserDir.GetFiles("SimplePro*.ascx"))
                                {
                                    this.ddlGalleryTheme.Items.Add(file.Name);
                                }
                            }

                            this.pnlIntegratedGallery.Visible = true;
                            // Flag 1 false gives the demo text; otherwise the installed text is
                            // used.
                            this.lblGalleryInstalled.Text = integrationState[1] == false ? Localization.GetString("lblGalleryInstalledDemo.Text", this.LocalResourceFile) : Localization.GetString("lblGalleryInstalled.Text", this.LocalResourceFile);
                            this.Post_Gallery_TabSetup();

                            // The Gravity gallery template row, settings panel and link row are
                            // shown and enabled only in this integrated branch.
                            this.trGravityGallerySelectTemplate.Visible = true;
                            this.pnlGravityGallerySettings.Enabled = true;
                            this.trChameleonShowLinkToGravityGallery.Visible = true;
                            // The result must have at least one table, because Tables[0] is read
                            // directly both in the loop and in the count check below.
                            var gravityDS = GravityGalleryDB.GetGravityGalleryInstances(this.PortalId);

                            foreach (DataRow galleryRow in gravityDS.Tables[0].Rows)
                            {
                                // The item text shows name, owner and id for the user. The values hold
                                // the gallery module's tab and module: "tabId|moduleId" (Gravity list) and
                                // "tabId,moduleId" (Chameleon list), as their loads and saves read them.
                                ddlGravityGalleryInstances.Items.Add(new ListItem(
                                string.Concat(galleryRow["GalleryName"], " [", galleryRow["AccountOwner"], "] (", galleryRow["GalleryInstanceID"], ")"),
                                string.Concat(galleryRow["TabID"], "|", galleryRow["ModuleID"])));

                                ddlChameleonGravityGalleryInstances.Items.Add(new ListItem(
                                string.Concat(galleryRow["GalleryName"], " [", galleryRow["AccountOwner"], "] (", galleryRow["GalleryInstanceID"], ")"),
                                string.Concat(galleryRow["TabID"], ",", galleryRow["ModuleID"])));
                            }

                            // With at least one gallery instance both link options can be used.
                            // With none they are unchecked and disabled, so neither can stay
                            // switched on without a gallery to point at.
                            if (gravityDS.Tables[0].Rows.Count > 0)
                            {
                                this.cbShowLinkToGravityGallery.Enabled = true;
                                this.cbChameleonOpenDetailsInGravityGallery.Enabled = true;
                            }
                            else
                            {
                                this.cbShowLinkToGravityGallery.Checked = false;
                                this.cbShowLinkToGravityGallery.Enabled = false;
                                this.cbChameleonOpenDetailsInGravityGallery.Checked = false;
                                this.cbChameleonOpenDetailsInGravityGallery.Enabled = false;
                            }

                            // The data set is disposed once both instance lists have been filled.
                            gravityDS.Dispose();
                        }
                        else
                        {
                            // Both flags 1 and 2 are true here; the older-version text is shown
                            // and the integrated panel stays hidden.
                            this.lblGalleryInstalled.Text = Localization.GetString("lblGalleryInstalledOld.Text", this.LocalResourceFile);
                            this.pnlIntegratedGallery.Visible = false;
                        }
                    }
                    else
                    {
                        // Gallery not integrated: the panel is hidden, and flag 3 chooses between
                        // the not-installed text and the not-working text.
                        this.pnlIntegratedGallery.Visible = false;

                        if (integrationState[3] == true)
                        {
                            this.lblGalleryInstalled.Text = Localization.GetString("lblGalleryInstalledModuleIsNotInstalled.Text", this.LocalResourceFile);
                        }
                        else
                        {
                            this.lblGalleryInstalled.Text = Localization.GetString("lblGalleryInstaledNotWorking.Text", this.LocalResourceFile);
                        }
                    }

                    // Each subfolder of ChameleonThemes whose name ends in Template becomes a
                    // theme choice, with the folder name as both text and value. The change
                    // handler is then called directly, with this method's own sender and
                    // arguments, so the dependent controls match the selected theme without a
                    // postback.
                    var chameleonDir = new DirectoryInfo(Server.MapPath(this._ControlPath + "ChameleonThemes"));
                    if (chameleonDir.Exists)
                    {
                        foreach (var templateDir in chameleonDir.GetDirectories("*Template"))
                        {
                            this.ddlChameleonGalleryThemeSelect.Items.Add(templateDir.Name);
                        }

                        this.ddlChameleonGalleryThemeSelect_SelectedIndexChanged(sender, e);
                    }

                    // Each of these lists starts with an item for the current module with the
                    // value "-1", which means "open in this instance".
                    this.ddlOpenDetailsFromUserJurnal.Items.Add(new ListItem(Currentmoduleinstance, "-1"));
                    // Like the user journal list above, each of these lists gets the "-1" entry
                    // before any instance is added, so it stays first.
                    this.ddlOpenDetailsFromGroupJurnal.Items.Add(new ListItem(Currentmoduleinstance, "-1"));
                    this.ddlOpenDetailsFromTwitter.Items.Add(new ListItem(Currentmoduleinstance, "-1"));
                    this.ddlOpenDetailsFromFacebook.Items.Add(new ListItem(Currentmoduleinstance, "-1"));
                    this.ddlOpenDetailsFromLinkedIn.Items.Add(new ListItem(Currentmoduleinstance, "-1"));
                    this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem(Currentmoduleinstance, "-1"));

                    // GetNewsInstances gets this portal and the sharing portal ids. Its one result
                    // fills the detail, journal, social and canonical lists here and, further
                    // down, the tab list.
                    var instances = SettingsDB.GetNewsInstances(this.PortalId, this.sharingPortalIds);
                    foreach (var item in instances)
                    {
                        // ddlOpenDetails stores "tabId#moduleId", ddlCanonicalLinksNewsInstance "tabId:moduleId".
                        // The social and journal lists store only the module id. Code that reads
                        // these values has to parse each format its own way.
                        this.ddlOpenDetails.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.TabID + "#" + item.ModuleID));
                        this.ddlOpenDetailsFromUserJurnal.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.ModuleID.ToString()));
                        this.ddlOpenDetailsFromGroupJurnal.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.ModuleID.ToString()));
                        this.ddlOpenDetailsFromTwitter.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.ModuleID.ToString()));
                        this.ddlOpenDetailsFromFacebook.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.ModuleID.ToString()));
                        this.ddlOpenDetailsFromLinkedIn.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.ModuleID.ToString()));
                        this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.TabID + ":" + item.ModuleID));
                    }

                    // Instances of each sharing portal are added to the canonical-link list only.
                    // An instance can show up twice if it is also in the portal list above.
                    if (this.sharingPortalIds != null && this.sharingPortalIds.Count > 0)
                    {
                        foreach (var sharedPortalId in this.sharingPortalIds)
                        {
                            // This overload gets a single portal id and is called once for each
                            // sharing portal.
                            var sharedInstances = SettingsDB.GetNewsInstances(sharedPortalId);
                            foreach (var item in sharedInstances)
                            {
                                this.ddlCanonicalLinksNewsInstance.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.TabID + ":" + item.ModuleID));
                            }
                        }
                    }

                    // Distinct on the anonymous type compares TabID and TabName by value, so a tab
                    // holding several news modules is listed once. Two modules on tab 55 give a
                    // single item whose value is "55#", the tab part of the "tabId#moduleId"
                    // layout with no module id.
                    var tabIds = instances.Select(a => new { TabID = a.TabID, TabName = a.TabName }).Distinct();
                    // The prompt item has an empty value, so "no tab chosen" can be told apart
                    // from a real tab.
                    this.ddlOpenDetailsPage.Items.Add(new ListItem(Localization.GetString("ddlOpenDetailsPage.SelectTab", this.LocalResourceFile), string.Empty));
                    foreach (var item in tabIds)
                    {
                        this.ddlOpenDetailsPage.Items.Add(new ListItem(item.TabName, item.TabID + "#"));
                    }

                    // Custom field groups are bound before the filter id list below is seeded.
                    this.BindCustomFieldGroups();

                    // The hidden field is only seeded when there are custom field filters; with
                    // none, it keeps whatever value it already had.
                    if (this.customFieldFilters != null && this.customFieldFilters.Count() > 0)
                    {
                        // The value starts with "-" so that every id added after it sits between
                        // '-' marks. With ids 5 and 9 the value becomes "-5-9-", and the
                        // client check for "-5-" can never match part of a longer id such as 15.
                        this.hfAddedFields.Value = "-";

                        // Ids are appended in the order of customFieldFilters, and a repeated id
                        // is appended again.
                        foreach (var itemCFID in (from t in this.customFieldFilters select t.Id).ToList())
                        {
                            this.hfAddedFields.Value += itemCFID + "-";
                        }
                    }

                    // ResX file setup
                    this.ddlCustomResxFolder.Items.Clear();
                    // The list is cleared first and the empty-valued prompt added as its first
                    // item, so the folder names always follow it.
                    this.ddlCustomResxFolder.Items.Add(new ListItem(Localization.GetString("Please-Select.Text", this.LocalResourceFile), string.Empty));

                    // Custom Resx Files
                    var customResxFolder = new DirectoryInfo(Server.MapPath(this._ControlPath + "Administration/App_Resources/CustomResx"));

                    // Each subfolder name under CustomResx becomes both text and value. A missing
                    // folder, or one with no subfolders, leaves only the prompt.
                    if (customResxFolder.Exists)
                    {
                        var langFolders = customResxFolder.GetDirectories();

                        if (langFolders.Length > 0)
                        {
                            foreach (var lFolder in langFolders)
                            {
                                this.ddlCustomResxFolder.Items.Add(new ListItem(lFolder.Name, lFolder.Name));
                            }
                        }
                    }

                    // Post order options are bound before the workflows.
                    this.BindPostOrderOptions();

                    // The workflow list is bound straight from the controller's result; no text or
                    // value field is set in this code.
                    var workflows = WorkflowsController.GetAllWorkflows(this.PortalId);
                    this.ddlWorkflowSelect.DataSource = workflows;
                    this.ddlWorkflowSelect.DataBind();

                    // With forum integration on, the item at index 3 of the comment source list is
                    // enabled, so that list must hold at least four items. Forum instances are
                    // listed with "tabId:moduleId" values, the same layout as the canonical link
                    // list.
                    if (this.forumIntegrationEnabled)
                    {
                        this.rblCommensSource.Items[3].Enabled = true;
                        var forumInstances = SimpleForumIntegratinDataDB.GetForumInstances(this.PortalId);
                        foreach (var item in forumInstances)
                        {
                            this.ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails.Items.Add(new ListItem((item.TabName + " / " + item.ModuleTitle + "(" + item.ModuleID + ")"), item.TabID + ":" + item.ModuleID));
                        }

                        var currUserInfo = new UserInfo();
                        // Fills the default forum category list from the portal settings and a new
                        // UserInfo object.
                        SimpleForumController.FillInSimpleForumDefaultCategories(this.PortalSettings, currUserInfo, this.ddlSimpleForumDefaultCategory);
                    }
                }
                else
                {
                    // On postback the role and user permission styles are applied again, since the
                    // first-load branch is skipped.
                    this.ApplyRolePermissionStyles();
                    this.ApplyUserPermissionStyles();

                    // A checked checkbox posts "on" under its UniqueID and an unchecked one posts
                    // nothing, so a missing key hides the edit row just as an unchecked box does.
                    // The raw form value is read here, inside Page_Load.
                    if (this.Request.Form[this.cbFilterByCustomFields.UniqueID] != null)
                    {
                        if (this.Request.Form[this.cbFilterByCustomFields.UniqueID].ToString() == "on")
                        {
                            this.trFilterByCustomFieldsEdit.Style["Visibility"] = string.Empty;
                        }
                        else
                        {
                            this.trFilterByCustomFieldsEdit.Style["Visibility"] = "hidden";
                        }
                    }
                    else
                    {
                        this.trFilterByCustomFieldsEdit.Style["Visibility"] = "hidden";
                    }
                }

                // An initialized module uses the portal-wide settings: mode "0" is selected, its
                // handler runs, the edit-portal link is hidden and the save-and-close handler is
                // called at once. On this path the whole settings loading in the else branch is
                // skipped.
                if (this.isInitialized)
                {
                    // A missing portal record gives a new, empty portal settings object.
                    this.portalSettings = this.settingsController.GetPortalSettings(this.PortalId, false) ?? new SettingsController.NewsPortalSettings();
                    this.rblSettingsMode.SelectedValue = "0";
                    this.rblSettingsMode_SelectedIndexChanged(sender, e);
                    this.lbEnableEditPortalSettings.Visible = false;
                    this.btnSaveClose_Click(sender, e);
                }
                else
                {
                    // A missing portal record gives a new object with PortalID -1, and a missing
                    // module record one with ModuleID -1. The code below tests ModuleID -1 to find
                    // a module with no stored settings.
                    this.portalSettings = new SettingsController().GetPortalSettings(this.PortalId, false);
                    if (this.portalSettings == null)
                    {
                        this.portalSettings = new SettingsController.NewsPortalSettings();
                        this.portalSettings.PortalID = -1;
                    }

                    // The module settings are read for the portal settings object chosen just
                    // above, whether it was loaded or newly created.
                    this.moduleSettings = this.settingsController.GetModuleSettings(this.portalSettings, this.ModuleId, false);
                    if (this.moduleSettings == null)
                    {
                        this.moduleSettings = new SettingsController.NewsModuleSettings();
                        this.moduleSettings.ModuleID = -1;
                    }

                    // The filter flags below are read from moduleSettingsBackup, and the other
                    // settings from moduleSettings.
                    this.moduleSettingsBackup = this.moduleSettings;
                    // On postback the selected tag and article lists are rebuilt from the posted
                    // hidden fields instead of the database selection.
                    if (this.IsPostBack)
                    {
                        if (this.cbFilterArticlesByTags.Checked)
                        {
                            // Removing the '-' marks tells an empty selection, such as "-" or
                            // "--", apart from one holding real ids. Only then is the database
                            // queried.
                            if (this.hfSelectedTags.Value.Replace("-", string.Empty).Trim() != string.Empty)
                            {
                                // Trim(',') only removes commas at the ends. The '-' separators
                                // are passed to the data layer as they are.
                                DataSet getTagsNamesData = DataAccess.GetAllFilterTagsByTagIDList(this.hfSelectedTags.Value.Trim(','));
                                // Each row becomes an li element whose id is "li_" plus the tag id
                                // and whose value is the id, with id and title HTML-encoded. Rows
                                // for tag 3 titled Sports give one item with id li_3, value 3 and
                                // text Sports.
                                if (getTagsNamesData.Tables[0].Rows.Count > 0)
                                {
                                    this.ListOfselectedTags.Text = "<ol>";
                                    foreach (DataRow dr in getTagsNamesData.Tables[0].Rows)
                                    {
                                        this.ListOfselectedTags.Text += "<li class=\"RTESelectionOL\" id=\"li_" + this.Server.HtmlEncode(dr["TagID"].ToString()) + "\" value=\"" + this.Server.HtmlEncode(dr["TagID"].ToString()) + "\">" + this.Server.HtmlEncode(dr["Title"].ToString()) + "</li>";
                                    }

                                    this.ListOfselectedTags.Text += "</ol>";
                                    // Setting display to none hides the no-tags message once at
                                    // least one name has been listed.
                                    this.filterContentByTagsNoTagsMsg.Style.Add("display", "none");
                                }
                                else
                                {
                                    // No rows for the posted ids: the no-tags text replaces the
                                    // list, and clearing display shows the message again.
                                    this.ListOfselectedTags.Text = Localization.GetString("NoRelatedTags.Text", this.LocalResourceFile);
                                    this.filterContentByTagsNoTagsMsg.Style.Add("display", string.Empty);
                                }

                                getTagsNamesData.Dispose();
                            }
                            else
                            {
                                this.ListOfselectedTags.Text = Localization.GetString("NoRelatedTags.Text", this.LocalResourceFile);
                                this.filterContentByTagsNoTagsMsg.Style.Add("display", string.Empty);
                            }
                        }

                        // The article list follows the tag list, except that each item's text is
                        // "title / id", so article 7 titled Launch shows as "Launch / 7".
                        if (this.rblFilterArticlesBy.SelectedValue == "filter-by-article")
                        {
                            if (this.hfSelectedArticles.Value.Replace("-", string.Empty).Trim() != string.Empty)
                            {
                                // The article names come from the settings controller, while the
                                // tag names above come from DataAccess.
                                DataSet getArticlesNamesData = this.settingsController.GetAllFilterArticlesByArticleIDList(this.hfSelectedArticles.Value.Trim(','));
                                if (getArticlesNamesData.Tables[0].Rows.Count > 0)
                                {
                                    this.ListOfselectedArticles.Text = "<ol>";
                                    foreach (DataRow dr in getArticlesNamesData.Tables[0].Rows)
                                    {
                                        this.ListOfselectedArticles.Text += "<li class=\"RTESelectionOL\" id=\"li_" + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "\" value=\"" + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "\">" + this.Server.HtmlEncode(dr["ArticleTitle"].ToString()) + " / " + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "</li>";
                                    }

                                    this.ListOfselectedArticles.Text += "</ol>";
                                    this.filterContentByArticlesNoTagsMsg.Style.Add("display", "none");
                                }
                                else
                                {
                                    this.ListOfselectedArticles.Text = Localization.GetString("NoRelatedArticles.Text", this.LocalResourceFile);
                                    this.filterContentByArticlesNoTagsMsg.Style.Add("display", string.Empty);
                                }

                                getArticlesNamesData.Dispose();
                            }
                            else
                            {
                                this.ListOfselectedArticles.Text = Localization.GetString("NoRelatedArticles.Text", this.LocalResourceFile);
                                this.filterContentByArticlesNoTagsMsg.Style.Add("display", string.Empty);
                            }
                        }
                    }
                    else
                    {
                        // With a stored Twitter consumer key the setup row is hidden. Without it
                        // the setup row shows, linking to the general settings page, and the
                        // connection wizard button is hidden. On both paths the enable rows show
                        // and the twitter0 to twitter3 rows are hidden.
                        if (!string.IsNullOrEmpty(this.portalSettings.TwitterConsumerKey))
                        {
                            this.trSetupTwitterApp.Visible = false;
                            this.trEnableTwitter.Visible = true;
                            this.trEnableTwitterDetails.Visible = true;
                            this.twitter0.Visible = false;
                            this.twitter1.Visible = false;
                            this.twitter2.Visible = false;
                            this.twitter3.Visible = false;
                        }
                        else
                        {
                            this.hlToAppiConnection.NavigateUrl = LinkManager.UrlResolve.GetUrl(this.TabId, this.ModuleId, WebEdit.UseGeneralSettingsAll, this.useAdminNoSkinUrl);
                            this.trSetupTwitterApp.Visible = true;
                            this.trEnableTwitter.Visible = true;
                            this.trEnableTwitterDetails.Visible = true;
                            this.twitter0.Visible = false;
                            this.twitter1.Visible = false;
                            this.twitter2.Visible = false;
                            this.twitter3.Visible = false;
                            this.btnOpenTwitterConnectionWizzard.Visible = false;
                        }

                        // Facebook counts as set up only when both the app id and the app secret
                        // are present. Without them, the setup row shows with a link to the
                        // general settings page and the connection panel button is hidden.
                        if (!string.IsNullOrEmpty(this.portalSettings.FacebookAppID) && !string.IsNullOrEmpty(this.portalSettings.FacebookAppSecret))
                        {
                            this.trFB1.Visible = false;
                            this.trFB5.Visible = false;
                            this.trFB2.Visible = true;
                            this.trFB2Details.Visible = true;
                            this.trFB3.Visible = false;
                            this.trFB4.Visible = false;
                        }
                        else
                        {
                            this.trFB1.Visible = true;
                            this.trFB5.Visible = false;
                            this.trFB2.Visible = true;
                            this.trFB2Details.Visible = true;
                            this.trFB3.Visible = false;
                            this.trFB4.Visible = false;
                            this.btnOpenFacebookConnectionPanel.Visible = false;
                            this.hlToAppiConnectionFB.NavigateUrl = LinkManager.UrlResolve.GetUrl(this.TabId, this.ModuleId, WebEdit.UseGeneralSettingsAll, this.useAdminNoSkinUrl);
                        }

                        // LinkedIn needs both client id and secret. Unlike Twitter and Facebook,
                        // missing credentials also hide trLinkedIn2, which leaves the details row
                        // and the setup row with its link to the general settings page.
                        if (!string.IsNullOrEmpty(this.portalSettings.LinkedInClientID) && !string.IsNullOrEmpty(this.portalSettings.LinkedInClientSecret))
                        {
                            this.trLinkedIn1.Visible = false;
                            this.trLinkedIn2.Visible = true;
                            this.trLinkedIn2Details.Visible = true;
                            this.trLinkedIn3.Visible = false;
                            this.trLinkedIn4.Visible = false;
                            this.trLinkedIn5.Visible = false;
                        }
                        else
                        {
                            this.trLinkedIn1.Visible = true;
                            this.trLinkedIn2.Visible = false;
                            this.trLinkedIn2Details.Visible = true;
                            this.trLinkedIn5.Visible = false;
                            this.trLinkedIn3.Visible = false;
                            this.trLinkedIn4.Visible = false;
                            this.hlLinkedInApiConnection.NavigateUrl = LinkManager.UrlResolve.GetUrl(this.TabId, this.ModuleId, WebEdit.UseGeneralSettingsAll, this.useAdminNoSkinUrl);
                        }

                        // When the general settings are being edited, the title changes, the
                        // portal settings are posted to the form, mode "0" is fixed and its
                        // selector hidden, sharing is hidden with no portal selected, and every
                        // source list is disabled.
                        if (this.GetInGeneralSettingsFlag())
                        {
                            this.lblSettingSitle.Text = Localization.GetString("EditOnPageNoticeSetting.Title", this.LocalResourceFile);
                            this.Post_Portal_Settings();
                            this.rblSettingsMode.SelectedValue = "0";
                            this.rblSettingsMode.Visible = false;
                            this.lbEnableEditPortalSettings.Visible = false;
                            this.pnlPortalSharing.Visible = false;
                            this.lbSharingPortalID.SelectedIndex = -1;
                            this.DisableAllSettingsSources(sender, e);
                        }
                        else if (this.moduleSettings.UseGeneralSettingsAll)
                        {
                            this.rblSettingsMode.SelectedValue = "0";
                            this.rblSettingsMode_SelectedIndexChanged(sender, e);
                        }
                        else
                        {
                            // Each source flag maps to a radio value: true gives "0" and false
                            // gives "1". RefreshAllSettingsSources runs once, after all the lists
                            // have been set.
                            this.rblPerformanceSettingsSource.SelectedValue = this.moduleSettings.PerformanceSettingsPMSource ? "0" : "1";
                            this.rblPermisionsSource.SelectedValue = this.moduleSettings.PermissionsPMSource ? "0" : "1";
                            this.rblMainDisplaySettingsSource.SelectedValue = this.moduleSettings.MainDisplayPMSource ? "0" : "1";
                            this.rblArticleSettingsSource.SelectedValue = this.moduleSettings.ArticlePMSource ? "0" : "1";
                            this.rblCommentSettingsSource.SelectedValue = this.moduleSettings.CommentsPMSource ? "0" : "1";
                            this.rblArticleImageSettingsSource.SelectedValue = this.moduleSettings.ArticleImagePMSource ? "0" : "1";
                            this.rblImageInPostSettingsSource.SelectedValue = this.moduleSettings.ImageInPostPMSource ? "0" : "1";
                            this.rblLanraVexGalleyIntegrationSettingsSource.SelectedValue = this.moduleSettings.LanraVexGalleryIntegrationPMSource ? "0" : "1";
                            this.rblThemeSettingsSource.SelectedValue = this.moduleSettings.ThemePMSource ? "0" : "1";
                            this.rblAdvancedArticleSettingsSource.SelectedValue = this.moduleSettings.AdvancedArticlePMSource ? "0" : "1";
                            this.rblPaidContentSettingsSource.SelectedValue = this.moduleSettings.PaidContetPMSource ? "0" : "1";
                            this.rblRelatedPrintRSSSetingsSource.SelectedValue = this.moduleSettings.RelatedArticlesPrintRSSPMSource ? "0" : "1";
                            this.rblContentFormationSettingsSource.SelectedValue = this.moduleSettings.ContentFormatingPMSource ? "0" : "1";
                            this.rblImageUploadSettingsSource.SelectedValue = this.moduleSettings.ImageUploadPMSource ? "0" : "1";
                            this.rblArticleRatingApproveSettingSource.SelectedValue = this.moduleSettings.ArticleRatingApprovePMSource ? "0" : "1";
                            this.rblSocialSharing.SelectedValue = this.moduleSettings.SocialSharingPMSource ? "0" : "1";
                            this.rblDNNSearchIntegrationSettingsSource.SelectedValue = this.moduleSettings.DNNSearchIntegrationPMSource ? "0" : "1";
                            this.rblAuthorProfiles.SelectedValue = this.moduleSettings.AuthorsProfilePMSource ? "0" : "1";
                            this.rblImportedRSSArticles.SelectedValue = this.moduleSettings.ImportedRSSPMSource ? "0" : "1";
                            this.rblCustomFieldSettings.SelectedValue = this.moduleSettings.CustomFieldsPMSource ? "0" : "1";
                            this.rblCanonicalURLsSettings.SelectedValue = this.moduleSettings.CanonicalURLPMSource ? "0" : "1";
                            this.rblMetaAndStructuredDataSettings.SelectedValue = this.moduleSettings.MetaAndStructuredDataPMSource ? "0" : "1";
                            this.RefreshAllSettingsSources(sender, e);
                        }

                        // data read 
                        this.cbMapsUserLocationRequest.Checked = this.portalSettings.MapsUserLocationRequest;
                        // The maps API key and the location request flag come from the portal
                        // settings, whichever mode is chosen above.
                        this.tbGoogleMapsApiKey.Text = this.portalSettings.GoogleAPIKey;

                        // An id of -1 means the module has no stored settings yet. It gets every
                        // source enabled and is switched to module mode, but only if that option
                        // exists in the list and the general settings are not being edited.
                        if (this.moduleSettings.ModuleID != -1)
                        {
                            // The filter mode comes from the stored FilterByArticleID flag, and
                            // its handler runs so the article or category controls match. The
                            // object data source then gets the portal id as the default of its
                            // first select parameter.
                            this.rblFilterArticlesBy.SelectedValue = this.moduleSettingsBackup.FilterByArticleID ? "filter-by-article" : "ByCategories";
                            this.rblFilterArticlesBy_SelectedIndexChanged(sender, e);
                            this.odsGetCharList.SelectParameters[0].DefaultValue = this.PortalId.ToString();
                        }
                        else
                        {
                            this.EnableAllSettingsSources(sender, e);
                            this.Post_PaidContetTab_Settings();

                            // The FindByValue check guards the assignment, since setting
                            // SelectedValue to a value that is not in the list throws. The handler
                            // is then called with null sender and arguments.
                            if (!this.GetInGeneralSettingsFlag() && this.rblSettingsMode.Items.FindByValue("1") != null)
                            {
                                this.rblSettingsMode.SelectedValue = "1";
                                rblSettingsMode_SelectedIndexChanged(null, null);
                            }
                        }

                        // The tags checkbox is set from the stored flag, and its handler runs
                        // before the tag list below is built.
                        this.cbFilterArticlesByTags.Checked = this.moduleSettingsBackup.FilterByTags;
                        this.cbFilterArticlesByTags_CheckedChanged(sender, e);

                        if (this.cbFilterArticlesByTags.Checked)
                        {
                            DataSet getTagsNamesData = new DataSet();
                            // ArticlePMSource true reads the tags stored for the portal; false
                            // reads those stored for this module only.
                            if (this.moduleSettings.ArticlePMSource == true)
                            {
                                // portal mode active
                                getTagsNamesData = DataAccess.GetAllFilterTagsByPortal(this.PortalId);
                            }
                            else
                            {
                                // is the instance specific
                                getTagsNamesData = DataAccess.GetAllFilterTagsByInstance(this.ModuleId);
                            }

                            if (getTagsNamesData.Tables[0].Rows.Count > 0)
                            {
                                // The selected tag ids are kept as "-id-id-", starting and ending
                                // with '-'. Tags 3 and 12 give "-3-12-", so each id can be matched
                                // as "-3-" without hitting 13 or 23.
                                string selectedTagIds = "-";
                                this.ListOfselectedTags.Text = "<ol>";
                                foreach (DataRow dr in getTagsNamesData.Tables[0].Rows)
                                {
                                    // Each id is added to the hidden value and to the HTML list in
                                    // the same pass, so both follow the row order.
                                    selectedTagIds += dr["TagID"].ToString() + "-";
                                    this.ListOfselectedTags.Text += "<li class=\"RTESelectionOL\" id=\"li_" + this.Server.HtmlEncode(dr["TagID"].ToString()) + "\" value=\"" + this.Server.HtmlEncode(dr["TagID"].ToString()) + "\">" + this.Server.HtmlEncode(dr["Title"].ToString()) + "</li>";
                                }

                                this.ListOfselectedTags.Text += "</ol>";
                                // The hidden field is written only when rows exist. With none, the
                                // checkbox is turned off and its handler runs again, so the
                                // dependent controls follow the unchecked state.
                                this.hfSelectedTags.Value = selectedTagIds;
                                this.filterContentByTagsNoTagsMsg.Style.Add("display", "none");
                            }
                            else
                            {
                                this.ListOfselectedTags.Text = Localization.GetString("NoRelatedTags.Text", this.LocalResourceFile);
                                this.filterContentByTagsNoTagsMsg.Style.Add("display", string.Empty);
                                this.cbFilterArticlesByTags.Checked = false;
                                this.cbFilterArticlesByTags_CheckedChanged(sender, e);
                            }

                            getTagsNamesData.Dispose();
                        }

                        if (this.rblFilterArticlesBy.SelectedValue == "filter-by-article")
                        {
                            DataSet getArticlesNamesData = new DataSet();
                            // ArticlePMSource true reads the article filter stored for the portal;
                            // false reads the one stored for this module.
                            if (this.moduleSettings.ArticlePMSource == true)
                            {
                                // portal mode active
                                getArticlesNamesData = this.settingsController.GetArticleIDsTitleFromPortalFilter(this.PortalId);
                            }
                            else
                            {
                                // is the instance specific
                                getArticlesNamesData = this.settingsController.GetArticleIDsTitleFromModuleFilter(this.ModuleId);
                            }

                            if (getArticlesNamesData.Tables[0].Rows.Count > 0)
                            {
                                // Same "-id-id-" layout as the tag list. Articles 7 and 40 give
                                // "-7-40-".
                                string selectedArticleIds = "-";
                                this.ListOfselectedArticles.Text = "<ol>";
                                foreach (DataRow dr in getArticlesNamesData.Tables[0].Rows)
                                {
                                    selectedArticleIds += dr["ArticleID"].ToString() + "-";
                                    this.ListOfselectedArticles.Text += "<li class=\"RTESelectionOL\" id=\"li_" + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "\" value=\"" + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "\">" + this.Server.HtmlEncode(dr["ArticleTitle"].ToString()) + " / " + this.Server.HtmlEncode(dr["ArticleID"].ToString()) + "</li>";
                                }

                                this.ListOfselectedArticles.Text += "</ol>";
                                this.hfSelectedArticles.Value = selectedArticleIds;
                                this.filterContentByArticlesNoTagsMsg.Style.Add("display", "none");
                            }
                            else
                            {
                                this.ListOfselectedArticles.Text = Localization.GetString("NoRelatedArticles.Text", this.LocalResourceFile);
                                this.filterContentByArticlesNoTagsMsg.Style.Add("display", string.Empty);
                            }

                            getArticlesNamesData.Dispose();
                            // The category handler runs after the article list and hidden value
                            // are in place, whether or not any rows were found.
                            this.ddlCategoryIDListFilterByArticle_SelectedIndexChanged(sender, e);
                        }

                        // If either reCAPTCHA key is missing, both captcha links show and point to
                        // the general settings page.
                        if (string.IsNullOrEmpty(this.portalSettings.GoogleRecaptchaSiteKey) || string.IsNullOrEmpty(this.portalSettings.GoogleRecaptchaSecretKey))
                        {
                            this.hlContactFormEnableCaptcha.Visible = true;
                            this.hlCommentsEnableCaptcha.Visible = true;
                            this.hlContactFormEnableCaptcha.NavigateUrl = LinkManager.UrlResolve.GetUrl(this.TabId, this.ModuleId, WebEdit.UseGeneralSettingsAll, this.useAdminNoSkinUrl);
                            this.hlCommentsEnableCaptcha.NavigateUrl = LinkManager.UrlResolve.GetUrl(this.TabId, this.ModuleId, WebEdit.UseGeneralSettingsAll, this.useAdminNoSkinUrl);
                        }
                    }

                    // Custom Field Integration
                    var previousTemplateValue = this.ddlFilterByCFTemplate.SelectedValue;
                    // The selected template is read before the list is rebuilt, so it can be
                    // restored below when the same id is still offered.
                    List<CfTemplateItem> items;
                    // With one sharing portal, its id is used in place of the portal id to load
                    // the templates. With none, the portal's own templates are used. With two or
                    // more, the list is left empty, which hides the filter rows below.
                    if (this.sharingPortalIds.Count < 2)
                    {
                        items = CustomFieldsDB.GetCustomFieldTemplates(this.sharingPortalIds.Count == 0 ? this.PortalId : this.sharingPortalIds[0], CFTemplateType.Article);
                    }
                    else // if there are more than one sharing portals, only instance specific filter will be used
                    {
                        items = new List<CfTemplateItem>();
                    }

                    // The list is cleared and refilled on each pass, with an empty-valued default
                    // as its first item and each template's id as its value.
                    if (items.Count > 0)
                    {
                        this.trFilterByCustomFields.Visible = true;
                        this.trFilterByCustomFieldsEdit.Visible = true;
                        this.ddlFilterByCFTemplate.Items.Clear();
                        this.ddlFilterByCFTemplate.Items.Add(new ListItem(Localization.GetString("ddlFilterByCFTemplate.DefaultItem", this.LocalResourceFile), string.Empty));
                        foreach (var item in items)
                        {
                            this.ddlFilterByCFTemplate.Items.Add(new ListItem(item.Name, item.Id.ToString()));
                        }

                        // try to preserve state
                        if (this.ddlFilterByCFTemplate.Items.FindByValue(previousTemplateValue) != null)
                        {
                            this.ddlFilterByCFTemplate.SelectedValue = previousTemplateValue;
                        }

                        // The handler runs after the selection is restored, with null arguments,
                        // so the filter controls follow the chosen template.
                        this.ddlFilterByCFTemplate_SelectedIndexChanged(null, null);
                    }
                    else
                    {
                        // With no templates, both filter rows are hidden, and the client functions
                        // below are not generated.
                        this.trFilterByCustomFields.Visible = false;
                        this.trFilterByCustomFieldsEdit.Visible = false;
                    }

                    // Custom Field Integration - END of Data read
                    this.Post_Settings_Setup();
                }

                // Custom Field Integration -> Javascriptfunctions
                if (this.trFilterByCustomFields.Visible)
                {
                    // The client script keeps hfAddedFields as "-id-id-". The add
                    // check looks for "-id-", so an id that is already present is refused and the
                    // dropdown resets to its first option. Remove replaces "-id-" with "-".
                    // BindCustomFieldFilters reads the same list back on postback.
                    this.CustomFieldFilterJSFunctions = "function CheckAddedCustomField() {if(document.getElementById('" + this.hfAddedFields.ClientID + "').value.indexOf('-' + document.getElementById('" + this.ddlFilterByCustomField.ClientID + "').value + '-') > -1 ) {$('#" + this.ddlFilterByCustomField.ClientID + " option:first').prop('selected', 'selected');return false;} else {return true;} } function addTextToHidden(item){ var hf=document.getElementById('" + this.hfAddedFields.ClientID + "');if(hf.value.indexOf('-'+item+'-')==-1){hf.value += (hf.value.slice(-1)=='-'?'':'-') + item + '-';} }; function removeTextFromHidden(item){ var hf=document.getElementById('" + this.hfAddedFields.ClientID + "');hf.value = hf.value.replace('-' + item + '-','-');};";
                }
            }
            catch (Exception ex)
            {
                // A failure is logged with the user and the portal settings; the page then renders
                // with whatever was set before the exception.
                Common.DataAccess.LogException(ex, Constants.Settings_check_uncheck, this.UserId, this.PortalSettings);
            }

            // Runs after the try block, so the close link is set even after a logged failure. It
            // points back to the active tab, with pendingMessage as its only extra parameter.
            this.linkClose.NavigateUrl = DotNetNuke.Common.Globals.NavigateURL(this.PortalSettings.ActiveTab.TabID, string.Empty, new string[] { this.pendingMessage });
        }
    }
}
