/*
 * Loads the edit form's controls for four sections (permissions, performance, main display and
 * article options) from either the site-wide settings object (portalSettings) or the module's own
 * settings object (moduleSettings). Each section has its own handler, driven by its own source
 * radio list: the value "1" picks the module values and any other value picks the site-wide ones.
 * In the site-wide branches the section panel is enabled only when GetInGeneralSettingsFlag()
 * returns true, while the module branches always enable it. After copying the stored values into
 * the controls, each handler calls the dependent change handlers or binding helpers so that linked
 * controls follow the loaded values. The permission handler also updates the shared fields
 * showElementPortalSharing and showAddEditCategoriesButton.
 */
namespace EvriRen.Modules.LanraVexNews.Administration
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using DotNetNuke.Security;

    using EvriRen.Modules.LanraVexNews.Common;
    using EvriRen.Modules.LanraVexNews.Common.Settings;
    using EvriRen.Modules.LanraVexNews.Controllers;
    using EvriRen.Modules.LanraVexnews.Library;

    public partial class EditSettings : AdminModuleBase
    {
        /// <summary>
        /// Reloads the permission options from site-wide or module settings, depending on the
        /// chosen source. "1" loads module-specific values; any other value (also none) the site-wide ones.
        /// </summary>
        protected void rblPermisionsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The controller is created on each call and serves only the single grid query in
            // whichever branch runs.
            var permissionsController = new PermissionsController();
            // In this branch the checkbox values come straight from the site-wide settings;
            // whether the panel can be edited is decided only at the end of the branch.
            if (this.rblPermisionsSource.SelectedValue != "1")
            {
                this.cbAuthorsEditOwnArticles.Checked = this.portalSettings.UserCanEditOnlyTheirArticles;
                this.cbShowDocumentsWithoutPermissions.Checked = this.portalSettings.ShowDocumentsWithoutPermissions;
                this.cbPreventArticleDeletion.Checked = this.portalSettings.PreventArticleDeletion;

                // In site-wide mode both shared fields take the value of
                // GetInGeneralSettingsFlag(), so when the flag is false both fields are false.
                this.showElementPortalSharing = this.GetInGeneralSettingsFlag();

                // The flag is read a second time here, and the if/else leaves
                // showAddEditCategoriesButton equal to the value it returns.
                if (this.GetInGeneralSettingsFlag())
                    this.showAddEditCategoriesButton = true;
                else
                    this.showAddEditCategoriesButton = false;

                // Passing null as the module id asks for the site-wide role permissions, together
                // with the administrator role id and the site's custom roles.
                var rolePermissionsAndUnregistredsSettings = permissionsController.GetRolePermissionAndUnregistredsSettings(PortalId,null, PortalSettings.AdministratorRoleId, portalSettings.CustomRoles);
                this.gvRolePremissions.DataSource = rolePermissionsAndUnregistredsSettings;
                this.gvRolePremissions.DataBind();
                // The data source is disposed only after DataBind has built the grid rows from it;
                // disposing it before DataBind would hand the grid a disposed object.
                rolePermissionsAndUnregistredsSettings.Dispose();
                // Null selects the site-wide scope for both the user and group permissions and the
                // administrator-setting checkbox check that follows.
                this.BindUserAndGroupPermissions(null);

                this.disableModuleSettingsCheckBoxIfAdminPortalSetting(null);

                // The controls are filled first and locked afterwards, so when the flag is false
                // the site-wide values are shown but cannot be edited here.
                this.pnlPermissionsSettings.Enabled = this.GetInGeneralSettingsFlag();
            }
            else
            {
                // Module branch: the same three options are read from the module's own settings.
                this.cbAuthorsEditOwnArticles.Checked = this.moduleSettings.UserCanEditOnlyTheirArticles;
                this.cbShowDocumentsWithoutPermissions.Checked = this.moduleSettings.ShowDocumentsWithoutPermissions;
                this.cbPreventArticleDeletion.Checked = this.moduleSettings.PreventArticleDeletion;
                // In module mode, portal sharing is shown only when PortalSharingIsSelected is
                // false, and the categories button is always on.
                this.showElementPortalSharing = !this.PortalSharingIsSelected;
                this.showAddEditCategoriesButton = true;

                // This is the same query, bind and dispose order as the site-wide branch, but
                // scoped to ModuleId.
                var rolePermissionsAndUnregistredsSettings = permissionsController.GetRolePermissionAndUnregistredsSettings(PortalId,ModuleId, PortalSettings.AdministratorRoleId, portalSettings.CustomRoles);
                this.gvRolePremissions.DataSource = rolePermissionsAndUnregistredsSettings;
                this.gvRolePremissions.DataBind();
                rolePermissionsAndUnregistredsSettings.Dispose();
                this.BindUserAndGroupPermissions(ModuleId);

                // Passing ModuleId scopes the administrator-setting check to this module, and the
                // panel stays editable in module mode whatever the flag says.
                this.disableModuleSettingsCheckBoxIfAdminPortalSetting(ModuleId);
                this.pnlPermissionsSettings.Enabled = true;
            }
        }

        /// <summary>
        /// This handler uses the same switch for the two query options: "1" copies them from the
        /// module settings and enables the panel, while any other value copies the site-wide values
        /// and enables the panel only when GetInGeneralSettingsFlag() is true.
        /// </summary>
        protected void rblPerformanceSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rblPerformanceSettingsSource.SelectedValue != "1")
            {
                this.cbQueryPermissionsPerArticles.Checked = this.portalSettings.QueryPermissionsPerArticles;
                this.cbQueryModulePermissions.Checked = this.portalSettings.QueryModulePermissions;

                // When the flag is false, the site-wide query options stay visible but are locked.
                this.pnlPerformanceSettingsTable.Enabled = this.GetInGeneralSettingsFlag();
            }
            else
            {
                this.cbQueryPermissionsPerArticles.Checked = this.moduleSettings.QueryPermissionsPerArticles;
                this.cbQueryModulePermissions.Checked = this.moduleSettings.QueryModulePermissions;

                // Module values are always editable.
                this.pnlPerformanceSettingsTable.Enabled = true;
            }
        }

        /// <summary>
        /// This handler fills the main display controls from the chosen source and runs the paging,
        /// table layout and article view handlers so that their dependent controls match the loaded
        /// values. Both branches take the same steps in the same order; only the settings object
        /// and the way the panel is enabled differ.
        /// </summary>
        protected void rblMainDisplaySettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rblMainDisplaySettingsSource.SelectedValue != "1")
            {
                // Setting SelectedValue to a value that is not among the items throws
                // ArgumentOutOfRangeException, so OpenInTab is applied only when it is found;
                // otherwise the current selection stays.
                if (this.ddlOpenDetails.Items.FindByValue(this.portalSettings.OpenInTab) != null)
                {
                    this.ddlOpenDetails.SelectedValue = this.portalSettings.OpenInTab;
                }
                
                this.cbShowPaging.Checked = this.portalSettings.ShowPaging;
                // The pagination type enum is matched to a list item by its integer value; for
                // example, an enum member whose value is 2 selects the item "2".
                this.rblPaginationType.SelectedValue = ((int)this.portalSettings.MainNewsPaginationType).ToString();
                // The paging handler is called after both Checked and the pagination type have
                // been set, so it sees the new values; it receives null for both sender and args.
                this.cbShowPaging_CheckedChanged(null, null);
                this.tbNumberOfPagerLinks.Text = this.portalSettings.NumberOfPagerLinks.ToString();
                this.tbTotalNumberOfPosts.Text = this.portalSettings.TotalNumberOfPosts.ToString();
                this.cbDispalayAsTable.Checked = this.portalSettings.DisplayAsTable;
                // Unlike the paging handler, the table layout handler receives the original sender
                // and args.
                this.cbDispalayAsTable_CheckedChanged(sender, e);
                this.tbNumberOfPostColumns.Text = this.portalSettings.PostColumns.ToString();
                this.tbxColumnWidth.Text = this.portalSettings.ColumnWidth.ToString();

                // When the list already shows the stored view, the view handler runs only on the
                // first load; on a postback with an unchanged view it is skipped. A different
                // stored view is selected first, and then the handler always runs.
                if (this.ddlSelectArticleDisplayView.SelectedValue == this.portalSettings.ArticleDisplayControl)
                {
                    if (!IsPostBack)
                    {
                        this.ddlSelectArticleDisplayView_SelectedIndexChanged(sender, e);
                    }
                }
                else
                {
                    this.ddlSelectArticleDisplayView.SelectedValue = this.portalSettings.ArticleDisplayControl;
                    this.ddlSelectArticleDisplayView_SelectedIndexChanged(sender, e);
                }

                this.tbNumberOfPosts.Text = this.portalSettings.NumberOfPosts.ToString();

                this.cbHideUnlocalizedItems.Checked = this.portalSettings.HideUnlocalizedItems;
                this.cbDynamicModuleConatinerTitle.Checked = this.portalSettings.DynamicModuleConatinerTitle;
                this.cbControlBarInArticleList.Checked = this.portalSettings.ControlBarInArticleList;
                this.cbControlBarInArticleDetails.Checked = this.portalSettings.ControlBarInArticleDetails;

                // The section is locked unless GetInGeneralSettingsFlag() is true, and the
                // resource folder below is still loaded into the list even when that list is
                // disabled.
                this.pnlMainDisplaySettigsTable.Enabled = this.GetInGeneralSettingsFlag();

                // An empty or unknown folder name leaves the list's current selection unchanged
                // rather than clearing it.
                if (!string.IsNullOrEmpty(this.portalSettings.CustomResxFolder) &&
                    this.ddlCustomResxFolder.Items.FindByValue(this.portalSettings.CustomResxFolder) != null)
                {
                    this.ddlCustomResxFolder.SelectedValue = this.portalSettings.CustomResxFolder;
                }
            }
            else
            {
                // Module branch: the same steps as above, with every value read from the module's
                // own settings.
                if (this.ddlOpenDetails.Items.FindByValue(this.moduleSettings.OpenInTab) != null)
                {
                    this.ddlOpenDetails.SelectedValue = this.moduleSettings.OpenInTab;
                }
                
                this.cbShowPaging.Checked = this.moduleSettings.ShowPaging;
                this.rblPaginationType.SelectedValue = ((int)this.moduleSettings.MainNewsPaginationType).ToString();
                // The call order matches the site-wide branch: paging state and type are set
                // first, then the paging handler runs.
                this.cbShowPaging_CheckedChanged(null, null);
                this.tbNumberOfPagerLinks.Text = this.moduleSettings.NumberOfPagerLinks.ToString();
                this.tbTotalNumberOfPosts.Text = this.moduleSettings.TotalNumberOfPosts.ToString();
                this.cbDispalayAsTable.Checked = this.moduleSettings.DisplayAsTable;
                this.cbDispalayAsTable_CheckedChanged(sender, e);
                this.tbNumberOfPostColumns.Text = this.moduleSettings.PostColumns.ToString();
                this.tbxColumnWidth.Text = this.moduleSettings.ColumnWidth.ToString();

                if (this.ddlSelectArticleDisplayView.SelectedValue == this.moduleSettings.ArticleDisplayControl)
                {
                    if (!IsPostBack)
                    {
                        this.ddlSelectArticleDisplayView_SelectedIndexChanged(sender, e);
                    }
                }
                else
                {
                    this.ddlSelectArticleDisplayView.SelectedValue = this.moduleSettings.ArticleDisplayControl;
                    this.ddlSelectArticleDisplayView_SelectedIndexChanged(sender, e);
                }

                this.tbNumberOfPosts.Text = this.moduleSettings.NumberOfPosts.ToString();

                this.cbHideUnlocalizedItems.Checked = this.moduleSettings.HideUnlocalizedItems;
                this.cbDynamicModuleConatinerTitle.Checked = this.moduleSettings.DynamicModuleConatinerTitle;

                this.cbControlBarInArticleList.Checked = this.moduleSettings.ControlBarInArticleList;
                this.cbControlBarInArticleDetails.Checked = this.moduleSettings.ControlBarInArticleDetails;

                // In module mode the display section is always editable.
                this.pnlMainDisplaySettigsTable.Enabled = true;

                if (!string.IsNullOrEmpty(this.moduleSettings.CustomResxFolder) &&
                    this.ddlCustomResxFolder.Items.FindByValue(this.moduleSettings.CustomResxFolder) != null)
                {
                    this.ddlCustomResxFolder.SelectedValue = this.moduleSettings.CustomResxFolder;
                }
            }
        }

        /// <summary>
        /// This handler fills the article filtering, ordering, category, author and bound-category
        /// controls. The two branches take the same steps, with three differences: the site-wide
        /// branch sets panel editability from GetInGeneralSettingsFlag() before loading values, it
        /// passes true as the second argument to SelectCategories, and it uses the portal author
        /// initializer. The module branch passes false, uses the module initializer, and enables
        /// the panel at the end.
        /// </summary>
        protected void rblArticleSettingsSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rblArticleSettingsSource.SelectedValue != "1")
            {
                // The open-details checkbox is updated only when FilterByArticleID is set;
                // otherwise it keeps whatever it showed before.
                if( this.portalSettings.FilterByArticleID)
                {
                    this.cbFilterByArticlesOpenArticleDetails.Checked = this.portalSettings.FilterByArticlesOpenArticleDetails;
                }

                // Panel editability is set here, before any values are loaded, unlike the module
                // branch which sets it last.
                this.pnlArticleSettingsTable.Enabled = this.GetInGeneralSettingsFlag();

                // load past events settings
                if (this.portalSettings.PastEventsLimit == LanraVexnewsConstants.displayAll)
                {
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.displayAll;
                }
                else if (this.portalSettings.PastEventsLimit == LanraVexnewsConstants.displayTo)
                {
                    // A stored displayTo also fills in the day count, while displayAll leaves the
                    // day box as it was.
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.displayTo;
                    this.tbPastEventLimit.Text = this.portalSettings.PastEventsLimitDays.ToString();
                }
                else
                {
                    // Any PastEventsLimit value other than the two matched above becomes
                    // dontDisplay, and the default day text goes into the box.
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.dontDisplay;
                    this.tbPastEventLimit.Text = LanraVexnewsConstants.defaultPastEventLimitText;
                }

                // Two flags map onto three radio values: ShowArticles and ShowOnlyEvents together
                // give displayAll, ShowOnlyEvents alone gives displayTo, and every other
                // combination (ShowArticles alone, or neither) gives dontDisplay.
                if (this.portalSettings.ShowArticles && this.portalSettings.ShowOnlyEvents)
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.displayAll;
                }
                else if (this.portalSettings.ShowOnlyEvents)
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.displayTo;
                }
                else
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.dontDisplay;
                }

                this.cbFeaturedArticles.Checked = this.portalSettings.FeaturedArticles;
                // Featured-on-top is forced off whenever featured articles are on, so when
                // FeaturedArticles is true a stored FeaturedOnTop of true is not shown.
                if (this.cbFeaturedArticles.Checked)
                {
                    this.cbFeaturedOnTop.Checked = false;
                }
                else
                {
                    this.cbFeaturedOnTop.Checked = this.portalSettings.FeaturedOnTop;
                }

                // The order direction is applied only when it matches an item, which avoids the
                // exception on an unknown value.
                if (this.ddlAscOrder.Items.FindByValue(this.portalSettings.OrderPostsType) != null)
                {
                    this.ddlAscOrder.SelectedValue = this.portalSettings.OrderPostsType;
                }

                // The direction is chosen before BindPostOrderOptions runs and the order-by lookup
                // happens after it, so the lookup searches the items present once the options are
                // bound.
                this.BindPostOrderOptions();

                // OrderBy
                if (this.portalSettings.OrderByCustomFieldID != null &&
                    this.ddlOrderPostsBy.Items.FindByValue(this.portalSettings.OrderByCustomFieldID.Value.ToString()) != null)
                {
                    // A custom field id takes precedence: when it has a value and matches an item,
                    // it is selected, the built-in OrderPosts value is ignored, and the disabled
                    // attribute on the direction list is left as it was.
                    this.ddlOrderPostsBy.SelectedValue = this.portalSettings.OrderByCustomFieldID.Value.ToString();
                }
                else if (this.ddlOrderPostsBy.Items.FindByValue(this.portalSettings.OrderPosts) != null)
                {
                    // Ordering by creation date disables the direction list through a raw HTML
                    // disabled attribute, and any other built-in field removes that attribute. If
                    // neither the custom field nor OrderPosts matches an item, both lists keep
                    // their state.
                    if (this.portalSettings.OrderPosts == "CreatedOnDate")
                    {
                        this.ddlAscOrder.Attributes.Add("disabled", "disabled");
                    }
                    else
                    {
                        this.ddlAscOrder.Attributes.Remove("disabled");
                    }

                    this.ddlOrderPostsBy.SelectedValue = this.portalSettings.OrderPosts;
                }

                // A stored date range selects displayTo, writes the value's ToString() into the
                // box and makes the box visible through inline CSS.
                if (this.portalSettings.RestrictionByDateRange != null)
                {
                    this.rblRestrictionByDateRange.SelectedValue = LanraVexnewsConstants.displayTo;
                    this.tbxRestrictionByDateRange.Text = this.portalSettings.RestrictionByDateRange.ToString();
                    this.tbxRestrictionByDateRange.Style.Add(HtmlTextWriterStyle.Visibility, "visible");
                }
                else
                {
                    // A null range selects displayAll and hides the box while leaving its text as
                    // it was.
                    this.rblRestrictionByDateRange.SelectedValue = LanraVexnewsConstants.displayAll;
                    this.tbxRestrictionByDateRange.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                }

                // Showing all categories clears the child and AND options and skips the tree;
                // otherwise the tree marks the stored categories, with true as the second argument
                // in this branch.
                if (this.portalSettings.ShowAllCategories)
                {
                    this.cbDisplayAllCategories.Checked = true;
                    this.cbAutoAddCatChilds.Checked = false;
                    this.cbUseANDOperatorByCategory.Checked = false;
                }
                else
                {
                    this.cbDisplayAllCategories.Checked = false;
                    this.cbAutoAddCatChilds.Checked = this.portalSettings.AutoAddChildCategories;
                    this.cbUseANDOperatorByCategory.Checked = this.portalSettings.UseANDOperatorByCategory;

                    this.categoryTree.SelectCategories(this.portalSettings.AutoAddChildCategories, true, this.portalSettings.RedirectToAnotherInstance);
                }

                // All authors means a plain checkbox; otherwise the author tree is initialized
                // from the site-wide settings.
                if (this.portalSettings.ShowAllAuthors)
                {
                    this.cbShowAllAuthors.Checked = true;
                }
                else
                {
                    this.cbShowAllAuthors.Checked = false;
                    this.groupsAndAuthorsTree.InitByPortalSettings();
                }

                // -1 means no bound category. A stored category that is no longer in the list
                // leaves the bind checkbox unchecked.
                this.cbBoundModuleToCategory.Checked = false;
                if (this.portalSettings.ModuleBoundToCategory != -1)
                {
                    if (this.ddlCatogoryBound.Items.FindByValue(this.portalSettings.ModuleBoundToCategory.ToString()) != null)
                    {
                        this.ddlCatogoryBound.SelectedValue = this.portalSettings.ModuleBoundToCategory.ToString();
                        this.cbBoundModuleToCategory.Checked = true;
                        // The bound-category handler runs only when a binding is restored; it is
                        // not called in the unchecked case.
                        this.cbBoundModuleToCategory_CheckedChanged(null, null);
                    }
                }                
                
                // When checked, the custom field edit row is shown by clearing its inline
                // Visibility style; otherwise it is hidden.
                this.cbFilterByCustomFields.Checked = this.portalSettings.FilterByCustomFields;
                if (this.cbFilterByCustomFields.Checked)
                    this.trFilterByCustomFieldsEdit.Style["Visibility"] = "";
                else
                    this.trFilterByCustomFieldsEdit.Style["Visibility"] = "hidden";
            }
            else
            {
                // Module branch: the same steps as the site-wide one, except that the panel is
                // enabled only at the end.
                if( this.moduleSettings.FilterByArticleID)
                {
                    this.cbFilterByArticlesOpenArticleDetails.Checked = this.moduleSettings.FilterByArticlesOpenArticleDetails;
                }

                // load past events settings
                if (this.moduleSettings.PastEventsLimit == LanraVexnewsConstants.displayAll)
                {
                    // The past-event mapping here is identical to the site-wide branch, including
                    // the default day text for any unmatched value.
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.displayAll;
                }
                else if (this.moduleSettings.PastEventsLimit == LanraVexnewsConstants.displayTo)
                {
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.displayTo;
                    this.tbPastEventLimit.Text = this.moduleSettings.PastEventsLimitDays.ToString();
                }
                else
                {
                    this.rblLimitBackEvents.SelectedValue = LanraVexnewsConstants.dontDisplay;
                    this.tbPastEventLimit.Text = LanraVexnewsConstants.defaultPastEventLimitText;
                }

                if (this.moduleSettings.ShowArticles && this.moduleSettings.ShowOnlyEvents)
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.displayAll;
                }
                else if (this.moduleSettings.ShowOnlyEvents)
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.displayTo;
                }
                else
                {
                    this.rblFilterContent.SelectedValue = LanraVexnewsConstants.dontDisplay;
                }

                // In module mode too, featured-on-top is forced off whenever featured articles are
                // on.
                this.cbFeaturedArticles.Checked = this.moduleSettings.FeaturedArticles;
                if (this.cbFeaturedArticles.Checked)
                {
                    this.cbFeaturedOnTop.Checked = false;
                }
                else
                {
                    this.cbFeaturedOnTop.Checked = this.moduleSettings.FeaturedOnTop;
                }

                if (this.ddlAscOrder.Items.FindByValue(this.moduleSettings.OrderPostsType) != null)
                {
                    this.ddlAscOrder.SelectedValue = this.moduleSettings.OrderPostsType;
                }

                // As in the site-wide branch, the order direction is set before
                // BindPostOrderOptions and the order-by lookup comes after it.
                this.BindPostOrderOptions();

                // OrderBy
                if (this.moduleSettings.OrderByCustomFieldID != null &&
                    this.ddlOrderPostsBy.Items.FindByValue(this.moduleSettings.OrderByCustomFieldID.Value.ToString()) != null)
                {
                    this.ddlOrderPostsBy.SelectedValue = this.moduleSettings.OrderByCustomFieldID.Value.ToString();
                }
                else if (this.ddlOrderPostsBy.Items.FindByValue(this.moduleSettings.OrderPosts) != null)
                {
                    // In module mode too, creation-date ordering disables the direction list and
                    // any other built-in field enables it again.
                    if (this.moduleSettings.OrderPosts == "CreatedOnDate")
                    {
                        this.ddlAscOrder.Attributes.Add("disabled", "disabled");
                    }
                    else
                    {
                        this.ddlAscOrder.Attributes.Remove("disabled");
                    }

                    this.ddlOrderPostsBy.SelectedValue = this.moduleSettings.OrderPosts;
                }

                // A null module date range hides the box; a stored range shows it with the value
                // as text.
                if (this.moduleSettings.RestrictionByDateRange != null)
                {
                    this.rblRestrictionByDateRange.SelectedValue = LanraVexnewsConstants.displayTo;
                    this.tbxRestrictionByDateRange.Text = this.moduleSettings.RestrictionByDateRange.ToString();
                    this.tbxRestrictionByDateRange.Style.Add(HtmlTextWriterStyle.Visibility, "visible");
                }
                else
                {
                    this.rblRestrictionByDateRange.SelectedValue = LanraVexnewsConstants.displayAll;
                    this.tbxRestrictionByDateRange.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                }

                if (this.moduleSettings.ShowAllCategories)
                {
                    this.cbDisplayAllCategories.Checked = true;
                    this.cbAutoAddCatChilds.Checked = false;
                    this.cbUseANDOperatorByCategory.Checked = false;
                }
                else
                {
                    this.cbDisplayAllCategories.Checked = false;
                    this.cbAutoAddCatChilds.Checked = this.moduleSettings.AutoAddChildCategories;
                    // Module mode passes false as the second SelectCategories argument, where the
                    // site-wide branch passes true; here the call also comes before the AND
                    // checkbox is set.
                    this.categoryTree.SelectCategories(this.moduleSettings.AutoAddChildCategories, false, this.moduleSettings.RedirectToAnotherInstance);
                    this.cbUseANDOperatorByCategory.Checked = this.moduleSettings.UseANDOperatorByCategory;
                }

                if (this.moduleSettings.ShowAllAuthors)
                {
                    this.cbShowAllAuthors.Checked = true;
                }
                else
                {
                    this.cbShowAllAuthors.Checked = false;
                    // When not all authors are shown, the author tree is initialized from the
                    // module's own settings.
                    this.groupsAndAuthorsTree.InitByModuleSettings();
                }

                // The checkbox is reset before the lookup, so a category of -1 or one missing from
                // the list leaves the binding unchecked, as in the site-wide branch.
                this.cbBoundModuleToCategory.Checked = false;
                if (this.moduleSettings.ModuleBoundToCategory != -1)
                {
                    if (this.ddlCatogoryBound.Items.FindByValue(this.moduleSettings.ModuleBoundToCategory.ToString()) != null)
                    {
                        this.ddlCatogoryBound.SelectedValue = this.moduleSettings.ModuleBoundToCategory.ToString();
                        this.cbBoundModuleToCategory.Checked = true;
                        this.cbBoundModuleToCategory_CheckedChanged(null, null);
                    }
                }
                // The custom field row visibility follows the module's FilterByCustomFields flag
                // in the same way as above.
                this.cbFilterByCustomFields.Checked = this.moduleSettings.FilterByCustomFields;
                if (this.cbFilterByCustomFields.Checked)
                    this.trFilterByCustomFieldsEdit.Style["Visibility"] = "";
                else
                    this.trFilterByCustomFieldsEdit.Style["Visibility"] = "hidden";

                // The panel is enabled last, after all values are in place, and in module mode it
                // is always editable.
                this.pnlArticleSettingsTable.Enabled = true;
            }
        }
    }
}
