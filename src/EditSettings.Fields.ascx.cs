/*
 * Declares the fields of a settings editing form: protected fields for its server controls, three
 * private tree-view fields, protected strings read from resource key classes, and private state
 * for the settings objects, paging and selection. ASP.NET fills each protected control field with
 * the control whose ID matches the field name when it builds the control tree. A field with no
 * matching control stays null. Field initializers run once per control instance, during
 * construction and before any page event. Private state starts from the values shown: empty lists,
 * page sizes of 10, a new SettingsController, and null, false or zero elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvriRen.Modules.LanraVexNews.Library;
using EvriRen.Modules.LanraVexNews.CustomFields;
using CategoryTreeView = EvriRen.Modules.LanraVexNews.Common.Settings.CategoryTreeView;
using GroupsAndAuthorsTreeView = EvriRen.Modules.LanraVexNews.Common.Settings.GroupsAndAuthorsTreeView;

namespace EvriRen.Modules.LanraVexNews.Administration
{
    public partial class EditSettings : EvriRen.Modules.LanraVexnews.Library.AdminModuleBase
    {
        #region Controls
        /// <summary>
        /// These control fields are protected rather than private because ASP.NET generates a class
        /// for the control that derives from this one and assigns each field whose name matches a
        /// control ID. Renaming a field without renaming the control leaves it null, and its first
        /// use throws NullReferenceException.
        /// </summary>
        protected CheckBox cbAutoAdd;
        /// <summary>
        /// A LinkButton posts back through a script call instead of a plain form submit. Like
        /// Button it runs validation by default, so a failing client-side validator in its
        /// validation group stops the postback before any server code runs.
        /// </summary>
        protected LinkButton btnSave;
        protected LinkButton btnSaveAndClose;
        /// <summary>
        /// A HyperLink only navigates to its NavigateUrl with a plain request. Clicking it posts
        /// nothing typed on the form and raises no server event.
        /// </summary>
        protected HyperLink linkClose;
        /// <summary>
        /// A Literal renders its Text with no wrapping element. Unless its Mode is Encode it also
        /// skips HTML encoding, so whatever text is put here reaches the page as markup.
        /// </summary>
        protected Literal literalFlashMessage;
        protected Literal liAdminNavigation;
        /// <summary>
        /// A Label renders as a span. Text set on it after the control tree is built is kept in
        /// view state, so it shows again on later postbacks until code changes it.
        /// </summary>
        protected Label lblUseGeneralSettingsAll;
        /// <summary>
        /// A Panel renders as a div. With Visible false it renders nothing for itself or its
        /// children, and validators inside an invisible Panel report valid without checking their
        /// input.
        /// </summary>
        protected Panel pnlUseGeneralSettingsAll;
        protected Label lblSettingSitle;
        /// <summary>
        /// Assigning SelectedValue on a RadioButtonList a value that matches none of its items
        /// throws ArgumentOutOfRangeException. Reading SelectedValue with nothing selected returns
        /// an empty string.
        /// </summary>
        protected RadioButtonList rblSettingsMode;
        protected LinkButton lbEnableEditPortalSettings;
        /// <summary>
        /// HiddenField.Value is a string, empty when never set. It is written into the page and
        /// read back from the posted form, so anything kept here has to be parsed again on each
        /// postback.
        /// </summary>
        protected HiddenField hfIsInGeneralSettings;
        /// <summary>
        /// When a ListBox allows several selections, SelectedValue returns only the first selected
        /// item. Getting every choice means walking Items and checking Selected on each one.
        /// </summary>
        protected ListBox lbSharingPortalID;
        protected HiddenField hfSelectedSharingPortalID;
        /// <summary>
        /// A Button submits the form and validates by default. On a form this large, an invalid
        /// input anywhere in the same validation group can stop it on the client.
        /// </summary>
        protected Button btnSharingPortal;
        protected Panel pnlPortalSharing;
        /// <summary>
        /// This section has a shape that several later sections repeat: a HiddenField, a
        /// RadioButtonList for the settings source, the section's own inputs, then two Panels, the
        /// first named with a Table suffix.
        /// </summary>
        protected HiddenField hfPerformanceSettings;
        protected RadioButtonList rblPerformanceSettingsSource;
        protected CheckBox cbQueryPermissionsPerArticles;
        protected CheckBox cbQueryModulePermissions;
        protected Panel pnlPerformanceSettingsTable;
        protected Panel pnlPerformanceSettings;
        protected HiddenField hfPermissionsState;
        protected RadioButtonList rblPermisionsSource;
        /// <summary>
        /// A GridView restores its rows from view state on postback. Binding it again before row
        /// events are handled replaces those rows, which drops the values a user changed inside row
        /// controls and can lose the row command that was clicked.
        /// </summary>
        protected GridView gvRolePremissions;
        protected GridView gvUserPremissions;
        /// <summary>
        /// The user name box and hfUserIdToAdd are separate controls that post independently.
        /// Typing into the box does not change the hidden value unless code or client script sets
        /// it.
        /// </summary>
        protected TextBox tbUserNameToAdd;
        protected HiddenField hfUserIdToAdd;
        protected LinkButton lbUsernameAdd;
        protected Label lblAdduserMessage;
        protected CheckBox cbAuthorsEditOwnArticles;
        protected CheckBox cbShowDocumentsWithoutPermissions;
        protected CheckBox cbPreventArticleDeletion;
        protected Panel pnlPermissionsSettings;
        protected Panel pnlPermissions;
        protected HiddenField hfMainDisplaySettigsState;
        protected RadioButtonList rblMainDisplaySettingsSource;
        /// <summary>
        /// Assigning SelectedValue on a DropDownList a value that is not among its items throws
        /// ArgumentOutOfRangeException. A stored setting that no longer matches an item has to be
        /// checked before it is selected.
        /// </summary>
        protected DropDownList ddlSelectArticleDisplayView;
        protected TextBox tbNumberOfPosts;
        /// <summary>
        /// Validators other than RequiredFieldValidator pass on empty input. A blank box is
        /// rejected only by a required validator, while text outside the range, or text that does
        /// not convert to the RangeValidator's Type, fails the range check. Which control a
        /// validator checks comes from its ControlToValidate, not from its field name.
        /// </summary>
        protected RequiredFieldValidator rfvNumberOfPosts;
        protected RangeValidator rvNumberOfPosts;
        protected CheckBox cbDispalayAsTable;
        /// <summary>
        /// HtmlGenericControl renders whatever tag it was declared with and has no Text property.
        /// Its content is set through InnerText, which encodes, or InnerHtml, which does not.
        /// </summary>
        protected HtmlGenericControl lblDisplayTableProperties;
        protected HtmlGenericControl lblNumberColumnsInTable;
        protected TextBox tbNumberOfPostColumns;
        protected HtmlGenericControl lblColumnWidth;
        protected TextBox tbxColumnWidth;
        protected RequiredFieldValidator rfvNumberOfPostColumns;
        protected RequiredFieldValidator rfvColumnWidth;
        protected HtmlGenericControl divDisplayTableProperties;
        protected TextBox tbTotalNumberOfPosts;
        protected RequiredFieldValidator rfvTotalNumberOfPosts;
        protected RangeValidator rvTotalNumberOfPosts;
        protected DropDownList ddlOpenDetails;
        protected DropDownList ddlCustomResxFolder;
        protected CheckBox cbShowPaging;
        protected RadioButtonList rblPaginationType;
        protected TextBox tbNumberOfPagerLinks;
        protected RequiredFieldValidator rfvNumberOfPostColumns1;
        /// <summary>
        /// An HtmlTableRow with Visible false renders no tr at all. Inputs inside it post no
        /// values, so they keep their server-side state, and validators inside it are skipped.
        /// </summary>
        protected HtmlTableRow rowNormalPaginationOptions;
        protected Panel pnlPaginationSettings;
        protected CheckBox cbHideUnlocalizedItems;
        protected Panel pnlLocalization;
        protected CheckBox cbDynamicModuleConatinerTitle;
        protected CheckBox cbControlBarInArticleList;
        protected CheckBox cbControlBarInArticleDetails;
        protected Panel pnlMainDisplaySettigsTable;
        protected Panel pnlMainDisplaySettigs;
        protected HiddenField hfAdvancedArticleSettingsState;
        protected RadioButtonList rblAdvancedArticleSettingsSource;
        protected TextBox tbStartingArticleNumber;
        protected RequiredFieldValidator rfvStartingArticleNumber;
        protected RangeValidator rvStartingArticleNumber;
        protected CheckBox cbAllModules;
        protected DropDownList ddlOpenDetailsPage;
        protected CheckBox cbPassCategoryID;
        protected CheckBox cbCategoryInArticleLink;
        protected CheckBox cbOpenCategoryFirstArticle;
        protected CheckBox cbOpenCategoryFirstArticleIfMorethanOne;
        /// <summary>
        /// Each IfMorethanOne checkbox sits in its own table row, declared right after it. The row
        /// can be shown or hidden apart from the checkbox declared before it.
        /// </summary>
        protected HtmlTableRow trOpenCategoryFirstArticleIfMorethanOne;
        protected CheckBox cbOpenFirstArticleByDate;
        protected CheckBox cbOpenFirstArticleByDateIfMorethanOne;
        protected HtmlTableRow trOpenFirstArticleByDateIfMorethanOne;
        protected CheckBox cbOpenFirstArticle;
        protected CheckBox cbUserIDInLink;
        protected CheckBox cbAdminFuturePostsVisible;
        protected CheckBox cbReplaceDNNTokens;
        protected CheckBox cbOpenArticleLinkInListMode;
        protected CheckBox cbOverrideOnlyFiltersPassedByQueryString;
        protected CheckBox cbReplaceDNNSharpMyTokens;
        protected CheckBox cbEnableWebpImages;
        protected TextBox tbWebpImageQuality;
        protected RequiredFieldValidator rfvWebpImageQuality;
        protected RangeValidator rvWebpImageQuality;
        protected CheckBox cbRedirectToAnotherInstance;
        protected Panel pnlAdvancedArticleSettingsSourceTable;
        protected Panel pnlAdvancedArticleSettings;
        protected HiddenField hfArticleSettingsState;
        protected RadioButtonList rblArticleSettingsSource;
        protected RadioButtonList rblFilterArticlesBy;
        protected DropDownList ddlOrderPostsBy;
        protected DropDownList ddlAscOrder;
        protected RadioButtonList rblRestrictionByDateRange;
        protected TextBox tbxRestrictionByDateRange;
        /// <summary>
        /// An UpdateProgress shows its template only during an asynchronous postback. That is
        /// either a postback of the UpdatePanel named in its AssociatedUpdatePanelID or, when that
        /// property is empty, of any UpdatePanel on the page.
        /// </summary>
        protected UpdateProgress uppFilterPerArticle;
        protected CheckBox cbFilterByArticlesOpenArticleDetails;
        protected DropDownList ddlCategoryIDListFilterByArticle;
        /// <summary>
        /// A DataList rebuilds its items from view state on postback. Its ItemCommand events are
        /// raised only if it is not rebound before events are handled.
        /// </summary>
        protected DataList dlFilterPerArticle;
        /// <summary>
        /// The article pager is declared as four LinkButtons, First, Left, Right and Last, around a
        /// Repeater of page links, with the HiddenField hgPageIDFilterByArticleID after them. That
        /// field's Value returns with every post.
        /// </summary>
        protected LinkButton ibArticlePagerFirst;
        protected LinkButton ibArticlePagerLeft;
        protected Repeater repPaggeingFilterByArticle;
        protected LinkButton ibArticlePagerRight;
        protected LinkButton ibArticlePagerLast;
        protected HiddenField hgPageIDFilterByArticleID;
        protected Panel pnlArticlePager;
        protected HtmlGenericControl filterContentByArticlesNoTagsMsg;
        protected Literal ListOfselectedArticles;
        protected HiddenField hfSelectedArticles;
        protected HtmlGenericControl divFilterByArticles;
        protected HtmlTable tblPerArticleFilter;
        /// <summary>
        /// Only content inside an UpdatePanel is re-rendered on its asynchronous postback. Changes
        /// made during that postback to controls outside it, such as the save buttons or the flash
        /// message Literal, do not reach the browser.
        /// </summary>
        protected UpdatePanel upFilterPerArticle;
        protected CheckBox cbDisplayAllCategories;
        protected CheckBox cbAutoAddCatChilds;
        protected CheckBox cbUseANDOperatorByCategory;
        /// <summary>
        /// A control added to a PlaceHolder at runtime is not part of the declared tree. It must be
        /// added again on every request, with the same ID and before view state loads, to keep its
        /// state and raise its events across postbacks.
        /// </summary>
        protected PlaceHolder phDinamicTreeView;
        protected HtmlGenericControl tblSelectCategories;
        protected CheckBox cbBoundModuleToCategory;
        protected DropDownList ddlCatogoryBound;
        protected HtmlTableRow rowCatalogCategories;
        protected CheckBox cbShowAllAuthors;
        /// <summary>
        /// Like phDinamicTreeView, anything placed here at runtime has to be recreated on each
        /// request before postback data and events are processed.
        /// </summary>
        protected PlaceHolder phGroupsAndAuthorsTreeView;
        /// <summary>
        /// A CustomValidator with no ControlToValidate runs its ServerValidate handler on every
        /// validation. With a ControlToValidate set, it skips empty input unless ValidateEmptyText
        /// is true.
        /// </summary>
        protected CustomValidator cvAuthorsTreeview;
        protected CheckBox cbFeaturedArticles;
        protected CheckBox cbFeaturedOnTop;
        protected RadioButtonList rblFilterContent;
        protected RadioButtonList rblLimitBackEvents;
        protected TextBox tbPastEventLimit;
        protected RequiredFieldValidator rfvPastEventLimit;
        /// <summary>
        /// A CompareValidator also passes on empty input, so a blank value is caught only by a
        /// RequiredFieldValidator on the same box.
        /// </summary>
        protected CompareValidator cvPastEventLimit;
        protected HtmlTableRow rowFilterByEvents;
        protected CheckBox cbFilterArticlesByTags;
        protected UpdateProgress uppArticleTags;
        protected LinkButton lbAllAddedTags;
        protected LinkButton lbMostPopularTags;
        protected LinkButton lbLastAddedTags;
        /// <summary>
        /// The tag list repeats the article filter's paging layout: a DataList, four LinkButtons
        /// around a Repeater of page links, and a HiddenField whose Value returns with every post.
        /// </summary>
        protected DataList dlListOfExistingTags;
        protected LinkButton ibFilterByTagsFirst;
        protected LinkButton ibFilterByTagsLeft;
        protected Repeater repPaggeingFilterByTags;
        protected LinkButton ibFilterByTagsRight;
        protected LinkButton ibFilterByTagsLast;
        protected HiddenField hgPageIDFilterByTags;
        protected Panel pnlFilterByTagsPager;
        protected HtmlGenericControl filterContentByTagsNoTagsMsg;
        protected Literal ListOfselectedTags;
        protected HiddenField hfSelectedTags;
        protected UpdatePanel upArticleTags;
        protected HtmlTableRow trFilterArticlesByTags;
        protected HtmlTable tblDefaultArticleFilter;
        protected UpdateProgress UppFilterByCustomFields;
        protected CheckBox cbFilterByCustomFields;
        protected HtmlTableRow trFilterByCustomFields;
        protected DropDownList ddlFilterByCFTemplate;
        protected DropDownList ddlFilterByCustomField;
        protected Button btnAddCFFilter;
        /// <summary>
        /// Filter rows appended to this PlaceHolder at runtime must be rebuilt on each request,
        /// before events are handled, or their inputs lose their posted values.
        /// </summary>
        protected PlaceHolder phCustomFieldsFilters;
        /// <summary>
        /// A partial postback still submits the whole form, so this Value is posted on full and
        /// asynchronous postbacks alike. Only its rendering back to the browser depends on which
        /// UpdatePanel contains it.
        /// </summary>
        protected HiddenField hfAddedFields;
        protected HtmlTableRow trFilterByCustomFieldsEdit;
        protected HtmlTable tblDefaultArticleFilterCF;
        protected UpdatePanel UpFilterByCustomFields;
        protected Panel pnlArticleSettingsTable;
        protected Panel pnlArticleSettings;
        protected HiddenField hfArticleRatingApprove;
        protected RadioButtonList rblArticleRatingApproveSettingSource;
        protected CheckBox cbArticleRating;
        protected CheckBox cbEnableArticleVoting;
        protected DropDownList ddlWorkflowSelect;
        protected Panel pnlArticleRatingApprovalSettingsTable;
        protected Panel pnlArticleRatingApprove;
        protected HiddenField hfThemeSettingsSourceState;
        protected RadioButtonList rblThemeSettingsSource;
        protected UpdateProgress uppThemeSettings;
        protected DropDownList ddlArticleListTheme;
        protected DropDownList ddlArticleListDisplayStyle;
        protected DropDownList ddlArticleListTemplate;
        /// <summary>
        /// A HyperLink with an empty NavigateUrl renders an anchor without href, which does not
        /// navigate. Each edit link is declared beside the template list it follows.
        /// </summary>
        protected HyperLink hlEditHtmlTemplate;
        protected DropDownList ddlListDocumentsTemplate;
        protected HyperLink hlEditListDocumentsHtmlTemplate;
        protected DropDownList ddlListLinksTemplate;
        protected HyperLink hlEditListLinksTemplate;
        protected DropDownList ddlListRelatedArticlesTemplate;
        protected HyperLink hlEditListRelatedArticlesTemplate;
        protected DropDownList ddlListCommentsTemplates;
        protected DropDownList ddlArticleDetailsTheme;
        protected DropDownList ddlArticleDetailsDisplayStyle;
        protected DropDownList ddlArticleDetailsTemplate;
        /// <summary>
        /// A RequiredFieldValidator on a DropDownList fails only when the selected value equals its
        /// InitialValue, which is empty by default. A placeholder item with an empty value
        /// therefore counts as no choice.
        /// </summary>
        protected RequiredFieldValidator rfvArticleDetails;
        protected HyperLink hlEditArticleDetailsTemplate;
        protected DropDownList ddlDetailsDocumentsTemplate;
        protected HyperLink hlEditDetailsDocumentsTemplate;
        protected DropDownList ddlDetailsLinksTemplate;
        protected HyperLink hlEditDetailsLinksTemplate;
        protected DropDownList ddlDetailsRelatedArticlesTemplate;
        protected HyperLink hlDetailsRelatedArticlesTemplate;
        protected DropDownList ddlArticleCommentsTheme;
        protected RequiredFieldValidator rfvCommentsTheme;
        protected HyperLink hlEditArticleCommentsTemplate;
        protected DropDownList ddlGravityGallerySelectTemplate;
        protected HyperLink hlEditGravityGallerySelectTemplate;
        protected HtmlTableRow trGravityGallerySelectTemplate;
        protected CheckBox cbThemeChanging;
        /// <summary>
        /// As with the other UpdatePanels, dropdown changes handled inside it refresh only its own
        /// content. Validators and buttons outside it keep what they rendered earlier.
        /// </summary>
        protected UpdatePanel upThemeSettings;
        protected Panel pnlThemeSettingsSourceTable;
        protected Panel pnlThemeSettingsSource;
        protected HiddenField hfArticleImageSettingsSourceState;
        protected RadioButtonList rblArticleImageSettingsSource;
        protected TextBox tbJpegThumbnailQuality;
        /// <summary>
        /// Validator field names here do not follow the boxes they sit beside. Which box each one
        /// checks comes only from its ControlToValidate.
        /// </summary>
        protected RequiredFieldValidator rfvMainImageWidth1;
        protected RangeValidator rvJpegQuality;
        protected RadioButtonList rblCropResizeMode;
        protected TextBox tbImageThumbWidth;
        protected RequiredFieldValidator rfvRhumbImageWidth;
        protected TextBox tbImageThumbHeight;
        protected RequiredFieldValidator rfvThumbImageHeight;
        protected RadioButtonList rblArticleListImageResizeMethod;
        protected TextBox tbMainImageWidth;
        protected RequiredFieldValidator rfvMainImageWidth;
        protected TextBox tbMainImageHeight;
        protected RequiredFieldValidator rfvMainImageWidth0;
        protected RadioButtonList rblArticleDetailsImageResizeMethod;
        protected Panel pnlArticleImageSettingsSourceTable;
        protected Panel pnlArticleImageSettingsSource;
        protected HiddenField hfImageUploadSettingsSourceState;
        protected RadioButtonList rblImageUploadSettingsSource;
        protected CheckBox cbUploadImageResize;
        protected TextBox tbUploadImageWidth;
        protected TextBox tbUploadImageHeight;
        protected Panel pnlImageUploadSettingsSourceTable;
        protected Panel pnlImageUploadSettingsSource;
        protected HiddenField hfLanraVexGalleyIntegrationSettingsSourceState;
        protected RadioButtonList rblLanraVexGalleyIntegrationSettingsSource;
        protected Label lblGalleryInstalled;
        protected UpdateProgress uppGallerySettings;
        protected CheckBox cbEnableGalleryIntegraton;
        protected CheckBox cbUseGalleryDefaultSettings;
        protected DropDownList ddlGalleryDisplayType;
        protected DropDownList ddlGalleryPosition;
        protected RadioButtonList rblFixedResponsiveLayoutTypeSelect;
        protected HtmlTableRow trFixedResponsiveLayoutTypeSelect;
        protected HtmlTable tblCommonGallerySettings;
        protected RadioButtonList rblGalleryLightbox;
        protected HtmlTableRow trGalleryLightboxSelection;
        protected TextBox tbxGalleryWidth;
        protected Label lblChamMainPanelWidthType;
        /// <summary>
        /// One box can carry required, compare and range validators at once. All of them must pass,
        /// and only the required one reacts to an empty entry.
        /// </summary>
        protected RequiredFieldValidator rfvChameleonRhumbImageWidth;
        protected CompareValidator cvLightBoxGalleryNumberOfItems;
        protected RangeValidator rvChameleonWidthPerct;
        protected TextBox tbxGalleryHeight;
        protected DropDownList ddlChameleonGalleryHeightType;
        protected RequiredFieldValidator rfvGalleryHeight;
        protected CompareValidator cvtbxGalleryHeight;
        protected RangeValidator rvtbxGalleryHeight;
        protected TextBox tbxChameleonResponsiveMainImageWidth;
        protected Label lblChameleonResponsiveMainImageWidthPX;
        protected RequiredFieldValidator rfvtbxChameleonResponsiveMainImageWidth;
        protected CompareValidator cvChameleonResponsiveMainImageWidth;
        protected HtmlTableRow trChameleonResponsiveMainImageWidth;
        protected TextBox tbxChameleonResponsiveMainImageHeight;
        protected Label lblChameleonResponsiveMainImageHeightPX;
        protected RequiredFieldValidator rfvtbxChameleonResponsiveMainImageHeight;
        protected CompareValidator cvChameleonResponsiveMainImageHeight;
        protected HtmlTableRow trChameleonResponsiveMainImageHeight;
        protected TextBox tbChameleonJpegQuality;
        protected RequiredFieldValidator rfvChameleonJpegQuality;
        protected RangeValidator rvChameleonJpegQuality;
        protected RadioButtonList rblChameleonResizeMethod;
        protected DropDownList ddlChameleonLayout;
        protected DropDownList ddlChameleonGalleryThemeSelect;
        protected DropDownList ddlChameleonGalleryThemeSelectStyling;
        protected CheckBox cbChameleonOpenDetailsInGravityGallery;
        protected HtmlTableRow trChameleonShowLinkToGravityGallery;
        protected DropDownList ddlChameleonGravityGalleryInstances;
        /// <summary>
        /// This required validator sits inside its own table row. When that row or an enclosing
        /// Panel is hidden the validator is skipped, so an instance is required only while the row
        /// is shown.
        /// </summary>
        protected RequiredFieldValidator rfvChameleonGravityGalleryInstances;
        protected HtmlTableRow trChameleonGravityGalleryInstances;
        /// <summary>
        /// Three Panels group gallery inputs: pnlChameleonGallery, pnlLightboxGallery and
        /// pnlGravityGallerySettings. Validators inside whichever of them is not Visible report
        /// valid, so the required and range checks of a hidden group do not block saving.
        /// </summary>
        protected Panel pnlChameleonGallery;
        protected DropDownList ddlGalleryTheme;
        protected TextBox tbGalleryThumbWidth;
        protected TextBox tbGalleryThumbHeight;
        protected TextBox tbGalleryJpegQuality;
        protected RequiredFieldValidator rfvGalleryJpegQuality;
        protected RangeValidator rvGalleryJpegQuality;
        protected HtmlTableRow trGalleryJpegQuality;
        protected TextBox tbGalleryItemsPerPage;
        protected TextBox tbGalleryNuberOfColumns;
        protected RadioButtonList rblLightboxGalleryResizeMethod;
        protected HtmlTableRow trLightboxGalleryResizeMethod;
        protected CheckBox cbItemTitle;
        protected CheckBox cbGIItemDescription;
        protected CheckBox cbGIDisplayItemTitleLightBox;
        protected HtmlTableRow trDisplayItemTitleLightBox;
        protected CheckBox cbGIDisplayItemDescriptionLightBox;
        protected HtmlTableRow trDisplayItemDescriptionLightBox;
        protected Panel pnlLightboxGallery;
        protected TextBox tbGravityGalleryThumbnailWidth;
        protected TextBox tbGravityGalleryThumbnailHeight;
        protected TextBox tbGravityGalleryJpegQuality;
        protected RequiredFieldValidator rfvGravityGalleryJpegQuality;
        protected RangeValidator rvGravityGalleryJpegQuality;
        protected TextBox tbGravityGalleryItemsPerPage;
        protected CheckBox cbGravityGalleryEnablePagination;
        protected RadioButtonList rblGravityGalleryResizeMethod;
        protected CheckBox cbGravityGalleryDisplayTitle;
        protected CheckBox cbGravityGalleryDisplayDescription;
        protected CheckBox cbGravityGalleryDisplayTitleInLightbox;
        protected CheckBox cbGravityGalleryDisplayDescriptionInLightbox;
        protected CheckBox cbShowLinkToGravityGallery;
        protected DropDownList ddlGravityGalleryInstances;
        protected RequiredFieldValidator rfvGravityGalleryInstances;
        protected HtmlTableRow trGravityGalleryInstances;
        protected Panel pnlGravityGallerySettings;
        protected CheckBox cbUserCanSeeOnlyTheirGalleries;
        protected CheckBox cbUserCanOnlySeeTheirOwnImages;
        protected DropDownList ddlNewsGalleryCategorySettings;
        protected RequiredFieldValidator rfvNewsGalleryCategorySettings;
        /// <summary>
        /// Like the other UpdatePanels, this one only re-renders its own content on an asynchronous
        /// postback. Changes made then to validators or labels outside it stay unseen until a full
        /// postback.
        /// </summary>
        protected UpdatePanel upGallerySettings;
        protected Panel pnlIntegratedGallery;
        protected Panel pnlLanraVexGalleyIntegrationSettingsSourceTable;
        protected Panel pnlLanraVexGalleyIntegrationSettingsSource;
        protected HiddenField hfImageInPostSettingsSourceState;
        protected RadioButtonList rblImageInPostSettingsSource;
        protected RadioButtonList rblTextEditorType;
        protected TextBox tbxTextEditorMaxChar;
        /// <summary>
        /// The maximum-character boxes sit in their own rows with no validators declared beside
        /// them. Code reading them has to handle empty or non-numeric text.
        /// </summary>
        protected HtmlTableRow trTextEditorMaxChar;
        protected TextBox tbxTextEditorArticleMaxChar;
        protected HtmlTableRow trTextEditorArticleMaxChar;
        protected RadioButtonList rblDirectPublishDefaultState;
        protected UpdatePanel UpdatePanel1;
        protected TextBox tbTokenWidth;
        protected TextBox tbTokenHeight;
        protected RadioButtonList rblTokenImageResizeMethod;
        protected RadioButtonList rblCSSClassPosition;
        protected CheckBox cbTokenLighbox;
        protected CheckBox cbTokenTitle;
        protected CheckBox cbTokenDescription;
        protected UpdateProgress uppPublishExpireDateSettings;
        protected DropDownList ddlPublishDateSettings;
        protected TextBox tbxPublishDate;
        protected RequiredFieldValidator rfvPublishDate;
        /// <summary>
        /// The date boxes are paired with a RequiredFieldValidator and a plain Label. The Label is
        /// not part of validation, and its Text stays through postbacks in view state until code
        /// changes it.
        /// </summary>
        protected Label lblPubDateError;
        protected Panel pnlDesiredPublishDate;
        protected TextBox tbxPublishTime;
        protected RequiredFieldValidator rfvPublishTime;
        /// <summary>
        /// A RegularExpressionValidator passes on empty input. On the server it accepts text only
        /// when its pattern matches the entire text, so a match on part of the text fails.
        /// </summary>
        protected RegularExpressionValidator revPublishTime;
        protected Panel pnlDesiredPublishTime;
        protected DropDownList ddlExpireDateSettings;
        protected TextBox tbxExpireDateDaysToAdd;
        protected RequiredFieldValidator rfvExpireDateDaysToAdd;
        /// <summary>
        /// A RangeValidator here rejects values outside its bounds but passes a blank box, which
        /// only the RequiredFieldValidator declared before it can catch.
        /// </summary>
        protected RangeValidator rvExpireDateDaysToAdd;
        protected Panel pnlExpireDateDaysToAdd;
        protected TextBox tbxExpireDate;
        protected RequiredFieldValidator rfvPublishExpireDate;
        protected Label lblExpireDateError;
        protected Panel pnlDesiredExpireDate;
        protected TextBox tbxExpireTime;
        protected RequiredFieldValidator rfvPublishExpireTime;
        protected RegularExpressionValidator revPublishExpireTime;
        protected Panel pnlDesiredExpireTime;
        /// <summary>
        /// lblPublishExpireDateInfo is a Label, so text put on it during an asynchronous postback
        /// reaches the browser only if it sits inside upPublishExpireDateSettings.
        /// </summary>
        protected Label lblPublishExpireDateInfo;
        protected UpdatePanel upPublishExpireDateSettings;
        protected CheckBox cbCategoriesSelectionExpanded;
        protected RadioButtonList rblEventsAddEditFormDefault;
        protected CheckBox cbAutomaticallySetMainArticleImage;
        protected CheckBox cbAutomaticallyDisplayGalleryInArticle;
        protected CheckBox cbDisplayMainArticleImageInGallery;
        protected DropDownList ddlGalleryOrderBy;
        protected Panel pnlImageInPostSettingsSourceTable;
        protected Panel pnlImageInPostSettingsSource;
        protected HiddenField hfCommentSettingsState;
        protected RadioButtonList rblCommentSettingsSource;
        protected UpdateProgress uppCommentsSettings;
        /// <summary>
        /// Two RadioButtonLists are declared for comments. Reading either with nothing selected
        /// yields an empty string, and assigning a value matching no item throws.
        /// </summary>
        protected RadioButtonList rblCommentsSettings;
        protected RadioButtonList rblCommensSource;
        protected TextBox tbFacebookAppID;
        protected TextBox tbFacebookUserID;
        protected TextBox tbFacebookNumberOfComments;
        protected DropDownList ddlFacebookCommentsTheme;
        /// <summary>
        /// Each external comments source has its own option Panel: Facebook, Disqus and the forum
        /// options. Each group can be hidden as a whole, and hiding one turns off any validator
        /// inside it.
        /// </summary>
        protected Panel pnlFacebookCommentsOptions;
        protected TextBox tbDisqusID;
        protected CheckBox cbDisqusOnline;
        protected Panel pnlDisqUSCommentsOptions;
        protected DropDownList ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails;
        protected DropDownList ddlSimpleForumDefaultCategory;
        protected CheckBox cbSimpleForumModuleModulesByCategory;
        /// <summary>
        /// Like the other runtime PlaceHolders, any tree put here must be added again on every
        /// request before postback data is loaded.
        /// </summary>
        protected PlaceHolder phDinamicTreeViewForum;
        protected HtmlGenericControl divForumInstanesSelection;
        protected Panel pnlSimpleForumCommentsOptions;
        protected CheckBox cbEnableCAPTCHA;
        /// <summary>
        /// The CAPTCHA checkbox is followed by a HyperLink. Clicking that link navigates away
        /// without posting the form, so unsaved changes are not sent.
        /// </summary>
        protected HyperLink hlCommentsEnableCaptcha;
        protected CheckBox cbModerateComments;
        protected Panel pnlStandardEnabledComments;
        protected CheckBox cbShowCommentsRating;
        protected CheckBox cbShowThreadedComments;
        protected CheckBox cbShowCommentsFromAllPortals;
        protected RadioButtonList rblCommentsAvatarSource;
        protected HtmlTableRow trCommentsAvatarSelection;
        protected Panel pnlStandardGroupSettings;
        protected Panel pnlStandardComentsOptions;
        protected CheckBox cbAllowArticleComments;
        protected CheckBox cbShowCommentsGDPRComplianceAgreement;
        protected RadioButtonList rblCommentsSortingOrder;
        protected TextBox tbCommentsPageSize;
        protected RequiredFieldValidator rfvCommentsPageSize;
        /// <summary>
        /// The page size box has a required validator followed by a CompareValidator, and the
        /// CompareValidator alone passes an empty value.
        /// </summary>
        protected CompareValidator cvCommentsPageSize;
        protected Panel pnlCommentsOptions;
        protected UpdatePanel upCommentsSettings;
        protected Panel pnlCommentsSettingsTable;
        protected Panel pnlCommentSettings;
        protected HiddenField hfPaidContentSettingsState;
        protected RadioButtonList rblPaidContentSettingsSource;
        protected CheckBox cbEnablePaidContent;
        protected CheckBox cbShowCommentsOnPaidContent;
        protected CheckBox cbShowImageGalleriesOnPaidContent;
        protected Panel pnlPaidContentSettingsSourceTable;
        protected Panel pnlPaidContentSettings;
        protected HiddenField hfRelatedPrintRSSSetingsSourceState;
        protected RadioButtonList rblRelatedPrintRSSSetingsSource;
        protected CheckBox cbEnableRelatedArticles;
        protected TextBox tbNumOfRelatedArticles;
        protected DropDownList ddlRelatedArticlesSorting;
        protected RadioButtonList rblFilterRelatedArticles;
        /// <summary>
        /// hlRSSLink is a HyperLink and tbRSSUrl a TextBox, two separate controls. Setting one does
        /// not update the other.
        /// </summary>
        protected HyperLink hlRSSLink;
        protected TextBox tbRSSUrl;
        protected CheckBox cbRSSShowArticleImages;
        protected CheckBox cbRSSSInsertImageIntoSummary;
        protected TextBox tbRSSNumberOfArticles;
        protected RequiredFieldValidator rfvRSSNumberOfArticles;
        /// <summary>
        /// The number-of-articles box uses the same required-plus-range pair as the display counts
        /// above. An empty value fails only the required check.
        /// </summary>
        protected RangeValidator rvRSSNumberOfArticles;
        protected TextBox tbRSSNumberOfCharactersInRSS;
        protected RequiredFieldValidator rfvRSSNumberOfCharacters;
        protected CompareValidator cvRSSNumberOfCharactersInRSS;
        protected CheckBox cbRSSShowLink;
        protected RadioButtonList rblRssArticleDetailsData;
        protected CheckBox cbStripRSSHtml;
        protected CheckBox cbAddFacebookInstantArticleInRss;
        /// <summary>
        /// Both sitemap entries are HyperLinks, so following them is a plain request that posts no
        /// form data.
        /// </summary>
        protected HyperLink hlArticleSitemap;
        protected HyperLink hlGoogleNewsArticleSiteMap;
        protected Panel pnlRelatedPrintRSSSetingsSourceTable;
        protected Panel pnlRelatedPrintRSSSetingsSource;
        protected HiddenField hfContentFormationSettingsSourceState;
        protected RadioButtonList rblContentFormationSettingsSource;
        protected TextBox tbLimitTitle;
        protected RequiredFieldValidator rfvTitleLImit;
        protected TextBox tbLimitSubTitle;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox tbLimitSummary;
        protected RequiredFieldValidator rfvSummaryLimit;
        protected TextBox tbArticleLimit;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Panel pnlContentFormationSettingsSourceTable;
        protected Panel pnlContentFormationSettingsSource;
        protected HiddenField hfDNNSearchIntegrationState;
        protected RadioButtonList rblDNNSearchIntegrationSettingsSource;
        protected CheckBox cbDNNSearchIntegration;
        protected CheckBox cbGetAlreadyIndexedContent;
        /// <summary>
        /// Each clear button sits in a table row with an HtmlGenericControl for its info text.
        /// Hiding the row removes both, and a button that is not rendered cannot post back.
        /// </summary>
        protected Button btnClearSearchIndexer;
        protected HtmlGenericControl lblClearSearchIndexerInfo;
        protected HtmlTableRow rowClearSearchIndexer;
        protected Button btnClearSearchIndexerAll;
        protected HtmlGenericControl lblClearSearchIndexerAllInfo;
        protected HtmlTableRow rowClearSearchIndexerAll;
        protected Panel pnlDNNSearchIntegration;
        protected Panel pnlDNNSearchIntegrationMain;
        protected HiddenField hfAuthorProfilesState;
        protected RadioButtonList rblAuthorProfiles;
        protected CheckBox cbShowAuthorProfiles;
        protected CheckBox cbCCEmailsForAuthors;
        protected TextBox tbCCEmailsForAuthors;
        protected RequiredFieldValidator rfvCCEmailsForAuthors;
        /// <summary>
        /// This RegularExpressionValidator needs its pattern to match the whole text, and it passes
        /// when the box is empty. The required validator declared before it handles the blank case.
        /// </summary>
        protected RegularExpressionValidator revCCEmailsForAuthors;
        protected CheckBox cbShowAuthorGroupProfiles;
        protected CheckBox cbAuthorsCanEditThierProfile;
        protected CheckBox cbAuthorsCanEditThierGroup;
        protected HtmlTableRow trEOG;
        protected CheckBox cbAuthorProfileUseHtmlEditor;
        protected CheckBox cbEnableAuthorAlias;
        protected CheckBox cbContactEmailByArticle;
        /// <summary>
        /// The contact form has nine Visible and Required checkbox pairs: company, street, city,
        /// region, country, postal code, telephone, mobile and website. The two boxes of a pair are
        /// independent controls, so a field can be posted as required but not visible unless code
        /// ties them together.
        /// </summary>
        protected CheckBox cbContactFormCompanyVisible;
        protected CheckBox cbContactFormCompanyRequired;
        protected CheckBox cbContactFormStreetVisible;
        protected CheckBox cbContactFormStreetRequired;
        protected CheckBox cbContactFormCityVisible;
        protected CheckBox cbContactFormCityRequired;
        protected CheckBox cbContactFormRegionVisible;
        protected CheckBox cbContactFormRegionRequired;
        protected CheckBox cbContactFormCountryVisible;
        protected CheckBox cbContactFormCountryRequired;
        protected CheckBox cbContactFormPostalCodeVisible;
        protected CheckBox cbContactFormPostalCodeRequired;
        protected CheckBox cbContactFormTelephoneVisible;
        protected CheckBox cbContactFormTelephoneRequired;
        protected CheckBox cbContactFormMobileVisible;
        protected CheckBox cbContactFormMobileRequired;
        protected CheckBox cbContactFormWebsiteVisible;
        protected CheckBox cbContactFormWebsiteRequired;
        protected CheckBox cbContactFormTermsAndConditionsAgreement;
        protected CheckBox cbContactFormEmailUseAgreement;
        protected CheckBox cbContactFormAddArticleUrl;
        protected CheckBox cbContactFormEnableCaptcha;
        /// <summary>
        /// Like hlCommentsEnableCaptcha, this HyperLink navigates without posting, so a changed
        /// CAPTCHA checkbox is not saved by following it.
        /// </summary>
        protected HyperLink hlContactFormEnableCaptcha;
        protected CheckBox cbContactFormAddArticleTitleToSubject;
        protected Panel pnlAuthorProfiles;
        protected Panel pnlAuthorProfilesMain;
        protected HiddenField hfImportedRSSArticlesState;
        protected RadioButtonList rblImportedRSSArticles;
        protected CheckBox cbImportedRSSASLink;
        protected CheckBox cbAddLinkToOrigitalText;
        protected CheckBox cbAddCanonicalToOriginalRSSLink;
        protected CheckBox cbOpenRssLinksInNewWindow;
        protected Panel pnlImportedRSSArticles;
        protected Panel pnlImportedRSSArticlesMain;
        protected HiddenField hfSocialSharing;
        protected RadioButtonList rblSocialSharing;
        protected Label lblNoSocialSharing;
        protected Panel pnlNoSocialSharing;
        protected CheckBox cbIsSocialInstance;
        protected HtmlTableRow tblRowIsSocialInstance;
        protected Label lblJournal;
        protected CheckBox cbEnableJournalAddArticle;
        /// <summary>
        /// A CheckBoxList allows several selections, and SelectedValue returns only the first.
        /// Every checked entry is found by walking Items and testing Selected.
        /// </summary>
        protected CheckBoxList cblJournaPostingInfo;
        protected CheckBox cbEnableJournalAddComment;
        /// <summary>
        /// Each OpenDetailsFrom list is a DropDownList, so restoring a stored value that is no
        /// longer among its items throws ArgumentOutOfRangeException.
        /// </summary>
        protected DropDownList ddlOpenDetailsFromUserJurnal;
        protected DropDownList ddlOpenDetailsFromGroupJurnal;
        protected Label lblTwitterTopInfo;
        protected HyperLink hlToAppiConnection;
        protected HtmlTableRow trSetupTwitterApp;
        protected CheckBox cbTwitterSocialSharing;
        protected HtmlTableRow trEnableTwitter;
        protected DropDownList ddlOpenDetailsFromTwitter;
        protected HtmlTableRow trEnableTwitterDetails;
        protected Label lblConectedToTwitter;
        protected Label lblConToTwitterError;
        protected Button btnOpenTwitterConnectionWizzard;
        protected HyperLink hlVisitDetailInstrictionsTwitter;
        protected Label lblTwitterSetup;
        /// <summary>
        /// The rows twitter0 to twitter3 and trSetupTwitterApp, trEnableTwitter and
        /// trEnableTwitterDetails can each be hidden on their own. A hidden row skips its
        /// validators, including rfvTwitterPin when the PIN row is hidden.
        /// </summary>
        protected HtmlTableRow twitter0;
        protected HyperLink hlSetupTwitter;
        protected HtmlTableRow twitter1;
        protected Label lblEnterTwitterPIN;
        protected TextBox tbTwitterPinCode;
        protected RequiredFieldValidator rfvTwitterPin;
        protected HtmlTableRow twitter2;
        /// <summary>
        /// These HiddenFields put their Value into the rendered page and read it back from the
        /// posted form. The tokens stay on the client between requests instead of in server-side
        /// state, and each post carries whatever value the form holds.
        /// </summary>
        protected HiddenField hfTwitterRequestToken;
        protected HiddenField hfTwitterRequestTokenSecret;
        protected HiddenField hfTwitterAccessToken;
        protected HiddenField hfTwitterAccessSecret;
        protected Label lblTwitterMessage;
        protected Button btnCheckTwitterPIN;
        protected HtmlTableRow twitter3;
        protected Label lblFacebookTopTitle;
        protected HyperLink hlToAppiConnectionFB;
        /// <summary>
        /// The rows trFB1 to trFB6 are declared in the order 1, 2, 2Details, 6, 3, 5, 4. The
        /// numbers are part of the IDs and say nothing certain about their order on the page.
        /// </summary>
        protected HtmlTableRow trFB1;
        protected CheckBox cbFaceookSocialSharing;
        protected HtmlTableRow trFB2;
        protected DropDownList ddlOpenDetailsFromFacebook;
        protected HtmlTableRow trFB2Details;
        protected Label lblConectedToFacebook;
        protected Label lblConToFacebookError;
        protected Button btnOpenFacebookConnectionPanel;
        protected HtmlTableRow trFB6;
        protected HyperLink hlVisitDetailInstrictionsFacebook;
        protected Label lblFacebookSetup;
        protected HtmlTableRow trFB3;
        protected DropDownList ddlFacebookAccounts;
        protected HtmlTableRow trFB5;
        protected HyperLink hlConnectToFacebook;
        protected Label lblConnectToFBMessage;
        protected Button btnConnectToFacebook;
        /// <summary>
        /// Like the Twitter token fields, this Value travels out in the page and back in the form
        /// on each postback.
        /// </summary>
        protected HiddenField hfFacebookAccessToken;
        protected HtmlTableRow trFB4;
        /// <summary>
        /// The LinkedIn controls mirror the Facebook ones one for one, in the same order and with
        /// the same types. That includes the numbered rows trLinkedIn1 to trLinkedIn6 and a
        /// HiddenField for the access token.
        /// </summary>
        protected Label lblLinkedInTopTitle;
        protected HyperLink hlLinkedInApiConnection;
        protected HtmlTableRow trLinkedIn1;
        protected CheckBox cbLinkedInSocialSharing;
        protected HtmlTableRow trLinkedIn2;
        protected DropDownList ddlOpenDetailsFromLinkedIn;
        protected HtmlTableRow trLinkedIn2Details;
        protected Label lblConectedToLinkedIn;
        protected Label lblConToLinkedInError;
        protected Button btnOpenLinkedInConnectionPanel;
        protected HtmlTableRow trLinkedIn6;
        protected HyperLink hlVisitDetailInstrictionsLinkedIn;
        protected Label lblLinkedInSetup;
        protected HtmlTableRow trLinkedIn3;
        protected DropDownList ddlLinkedInAccounts;
        protected HtmlTableRow trLinkedIn5;
        protected HyperLink hlConnectToLinkedIn;
        protected Label lblConnectToLinkedInMessage;
        protected Button btnConnectToLinkedIn;
        protected HiddenField hfLinkedInAccessToken;
        protected HtmlTableRow trLinkedIn4;
        protected Panel pnlSocialSharing;
        protected Panel pnlSocialSharingMain;
        protected HiddenField hfCustomFields;
        protected RadioButtonList rblCustomFieldSettings;
        protected RadioButtonList rblCFUserSelectionType;
        protected DropDownList ddlCFSelectedGroup;
        protected CheckBox cbCFEnableGroupSelection;
        protected CheckBox cbCFShowOnlyFilledItems;
        protected Panel pnlCustomFieldSettings;
        protected Panel pnlCustomFieldSettingsSource;
        protected HiddenField hfCanonicalURLs;
        protected RadioButtonList rblCanonicalURLsSettings;
        protected CheckBox cbEnableCanonicalLink;
        protected DropDownList ddlCanonicalLinksNewsInstance;
        protected CheckBox cbCreateAMPArticles;
        protected DropDownList ddlAMPArticleTheme;
        protected DropDownList ddlAMPArticleTemplate;
        /// <summary>
        /// This CustomValidator is declared with a separate error Label after it. If it targets a
        /// DropDownList, an empty selected value skips ServerValidate unless ValidateEmptyText is
        /// true.
        /// </summary>
        protected CustomValidator cvddlAMPArticleTemplate;
        protected Label lblAMPArticleTemplateError;
        protected Button btnDeleteCreatedAMPArticles;
        protected HtmlGenericControl lblDeleteCreatedAMPPagesMessages;
        protected Panel pnlCanonicalURLsSettings;
        protected Panel pnlCanonicalURLsSettingsSource;
        protected HiddenField hfMetaAndStructuredDatas;
        protected RadioButtonList rblMetaAndStructuredDataSettings;
        /// <summary>
        /// Open Graph, Twitter Cards and structured data each get a title Label, an enable
        /// CheckBox, a template DropDownList and a template-selection CheckBox, declared in the
        /// same order.
        /// </summary>
        protected Label lblOpenGraphTitle;
        protected CheckBox cbEnableOpenGraph;
        protected DropDownList ddlOpenGraphTemplate;
        protected CheckBox cbEnableOpenGraphTemplateSelection;
        protected Label lblTwitterCardsTitle;
        protected CheckBox cbEnableTwitterCards;
        protected DropDownList ddlTwitterCardsTemplate;
        protected CheckBox cbEnableTwitterCardsTemplateSelection;
        protected Label lblStructuredDataTitle;
        protected CheckBox cbEnableStructuredData;
        protected DropDownList ddlStructuredDataTemplate;
        protected CheckBox cbEnableStructuredDataTemplateSelection;
        protected Panel pnlMetaAndStructuredDataSettings;
        protected Panel pnlMetaAndStructuredDataSettingsSource;
        protected HiddenField hfSeoURLSettingsState;
        /// <summary>
        /// Unlike most sections, SEO URL and Google Maps declare no source RadioButtonList. Each
        /// has a HiddenField and an HtmlGenericControl message instead.
        /// </summary>
        protected HtmlGenericControl lblSeoUrlPortalOnly;
        /// <summary>
        /// gvCharList is declared alongside odsGetCharList. If it is bound through that data
        /// source, it rebinds whenever DataBind runs or its data source changes, replacing rows
        /// rebuilt from view state.
        /// </summary>
        protected GridView gvCharList;
        protected Label lblOldCharacter;
        protected TextBox tbOldCharacter;
        protected Label lblNewCharacter;
        protected TextBox tbNewCharacter;
        protected Button btnAddCharacter;
        protected RequiredFieldValidator rfvACOld;
        protected Panel pnlSeoURLSettingsSourceTable;
        protected Panel pnlSeoURLSettings;
        protected HiddenField hfGoogleMapsSettingsState;
        protected HtmlGenericControl lblGoogleMapsPortalOnly;
        protected TextBox tbGoogleMapsApiKey;
        protected CheckBox cbMapsUserLocationRequest;
        protected Panel pnlGoogleMapsSettingsSourceTable;
        protected Panel pnlGoogleMapsSettings;
        protected Label lblSaveSettings;
        /// <summary>
        /// This CustomValidator is declared beside the final save controls, far from the category
        /// inputs. Its position among the fields says nothing about what it checks.
        /// </summary>
        protected CustomValidator cvCategoriesTreeview;
        protected LinkButton btnSaveSettings;
        protected LinkButton btnSaveClose;
        /// <summary>
        /// btnCancel is a LinkButton and validates by default unless CausesValidation is false.
        /// Invalid input could then stop the cancel postback on the client.
        /// </summary>
        protected LinkButton btnCancel;
        /// <summary>
        /// Hiding pnlAllSettings hides every control inside it in one step and disables validation
        /// for the validators among them.
        /// </summary>
        protected Panel pnlAllSettings;
        /// <summary>
        /// An ObjectDataSource creates its business object and calls its select method each time
        /// the bound control asks for data. That work repeats on every bind, including postbacks
        /// that rebind.
        /// </summary>
        protected ObjectDataSource odsGetCharList;
        #endregion

        /// <summary>
        /// These tree fields are private, so ASP.NET never assigns them. They stay null until code
        /// creates them.
        /// </summary>
        private CategoryTreeView categoryTree;
        private CategoryTreeView forumCategoryTree;
        private GroupsAndAuthorsTreeView groupsAndAuthorsTree;

        /// <summary>
        /// Starts as an empty string rather than null, so reading Length or calling string methods
        /// on it does not throw before it is assigned.
        /// </summary>
        protected string PortalSharingJS = string.Empty;

        /// <summary>
        /// includeLBJS, CustomFieldFilterJSFunctions and dateFormat have no initializer and are
        /// null until assigned.
        /// </summary>
        protected string includeLBJS;
        protected string CustomFieldFilterJSFunctions;
        protected string dateFormat;

        /// <summary>
        /// showElementPortalSharing starts true and showAddEditCategoriesButton starts false, and
        /// each new control instance resets them to these values.
        /// </summary>
        protected bool showElementPortalSharing = true;
        protected bool showAddEditCategoriesButton;

        /// <summary>
        /// Resource-backed strings are read in field initializers, once per control instance during
        /// construction and before any page event. Any value tied to the request culture is taken
        /// as it stands at that point.
        /// </summary>
        protected string Expandall = LanraVexNews.DesktopModules.GlobalResourcesKeys.Expandall;
        protected string Collapseall = LanraVexNews.DesktopModules.GlobalResourcesKeys.Collapseall;

        protected string NewsSettings = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.NewsSettings;
        protected string Permissions = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Permissions;
        protected string Rolepermissions = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Rolepermissions;
        protected string Userpermissions = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Userpermissions;
        protected string Maindisplay = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Maindisplay;
        protected string Advanceddisplaysettings = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Advanceddisplaysettings;
        protected string Categoryandauthorselection = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Categoryandauthorselection;
        protected string Releatedarticles = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Releatedarticles;
        protected string RSS = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.RSS;
        protected string ShowhideTwitterconnectinfo = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ShowhideTwitterconnectinfo;
        protected string GoogleNewsArticleSitemap = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.GoogleNewsArticleSitemap;
        protected string ArticleSitemap = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ArticleSitemap;
        protected string ShowhideFacebookconnectinfo = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ShowhideFacebookconnectinfo;
        protected string ShowhideLinkedInconnectinfo = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ShowhideLinkedInconnectinfo;
        protected string LocalizationText = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Localization;
        protected string Modulecontainer = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Modulecontainer;
        protected string Columnproperties = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Columnproperties;
        protected string Numofcolumns = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Numofcolumns;
        protected string Columnwidth = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Columnwidth;
        protected string Paginationsettings = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Paginationsettings;
        protected string Currentmoduleinstance = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Currentmoduleinstance;
        protected string Selectedarticles = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.currentmoduleinstance;
        protected string Selectarticles = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Selectarticles;
        protected string LastAddedDirst = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.lastaddedfirst;
        protected string MostPopularFirst = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Mostpopularfirst;
        protected string AllTags = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Alltags;
        protected string Selectedtags = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Selectedtags;
        protected string Selecttagstofilterarticles = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Selecttagstofilterarticles;
        protected string Title = LanraVexNews.DesktopModules.GlobalResourcesKeys.Title;
        protected string SubTitle = LanraVexNews.DesktopModules.GlobalResourcesKeys.Subtitle;

        /// <summary>
        /// Most texts come from the administration resource key class. SEO and DetailType come from
        /// article key classes; Title, SubTitle, Expandall, Collapseall, PageText and FileText from
        /// the global keys.
        /// </summary>
        protected string SEO = LanraVexNews.DesktopModules.LanraVexsvNewsArticle.LanraVexnewsResourcesKeys.SEO;
        protected string Categories = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Categories;

        protected string Summary = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Summary;
        protected string DetailType = LanraVexNews.DesktopModules.LanraVexsvNewsArticleResourcesKeys.Type;
        protected string TextHTML = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Text_Html;
        protected string PageText = LanraVexNews.DesktopModules.GlobalResourcesKeys.Pages_lower;
        protected string FileText = LanraVexNews.DesktopModules.GlobalResourcesKeys.file;
        protected string LinkText = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Link_lower;
        protected string None = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.none_lower;

        protected string Tags = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Tags;
        protected string Gallery = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Gallery_lower;
        protected string Article = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Article;

        protected string Shared = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Shared;
        protected string Custom = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Custom;

        /// <summary>
        /// Documentsupload is read from the article summary and tags control's key class rather
        /// than the administration class used by its neighbours.
        /// </summary>
        protected string Documentsupload = LanraVexNews.DesktopModules.LanraVexsvNewsArticle.ArticleSummaryAndTagsControlResourcesKeys.DocumentsUpload_lower;
        protected string locLinks = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.locLinks;

        protected string GoogleMap = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.GoogleMap;
        protected string Advancedsettings = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Advancedsettings;
        protected string Changetemplate = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Changetemplate;


        protected string EventsText = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Events;

        protected string AllowComments = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.AllowComments;
        protected string ContactEmail = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ContactEmail;
        protected string AuthorAlias = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.AuthorAlias;
        protected string Featured = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Featured;
        protected string PublishExpire = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.PublishExpire;

        protected string EnabledEventRegistration = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.EnabledEventRegistration;

        protected string Permissionperarticle = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Permissionperarticle;
        protected string Posttosocialnetwork = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Posttosocialnetwork;
        protected string CustomFields = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.CustomFields;

        protected string locCustomFieldsHeader = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.locCustomFieldsHeader;

        /// <summary>
        /// Eight maximum-count texts, for articles and per-article images, videos, audios,
        /// documents, links, tags and categories, come from the ResourcesKeys class.
        /// </summary>
        protected string MaximumNumberOfArticles = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfArticles;
        protected string MaximumNumberOfImagesPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfImagesPerArticle;
        protected string MaximumNumberOfVideosPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfVideosPerArticle;
        protected string MaximumNumberOfAudiosPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfAudiosPerArticle;
        protected string MaximumNumberOfDocumentsPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfDocumentsPerArticle;
        protected string MaximumNumberOfLinksPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfLinksPerArticle;
        protected string MaximumNumberOfTagsPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfTagsPerArticle;
        protected string MaximumNumberOfCategoriesPerArticle = LanraVexNews.DesktopModules.ResourcesKeys.MaximumNumberOfCategoriesPerArticle;

        /// <summary>
        /// SetExpireDate, Days, Hours and Minutes are read like the other resource strings, once at
        /// construction.
        /// </summary>
        protected string SetExpireDate = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.SetExpireDate;
        protected string Days = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Days;
        protected string Hours = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Hours;
        protected string Minutes = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.Minutes;

        protected string ContactFormSettings = LanraVexNews.DesktopModules.LanraVexnewsAdministrationResourcesKeys.ContactFormSettings;

        #region Private Locals
        /// <summary>
        /// Maps comparison operator names to display text. Keys use the default case-sensitive
        /// comparer, so "GreaterThanEqual" gives "Greater than or equal to" while "greaterthan"
        /// finds nothing. The indexer throws KeyNotFoundException on a missing key, whereas
        /// TryGetValue returns false.
        /// </summary>
        private Dictionary<string, string> comparisonOperatorTexts = new Dictionary<string, string> { { "Equal", "Equal to" }, { "NotEqual", "Not equal to" }, { "GreaterThan", "Greater than" }, { "GreaterThanEqual", "Greater than or equal to" }, { "LessThan", "Less than" }, { "LessThanEqual", "Less than or equal to" } };

        /// <summary>
        /// Has no initializer and is null until assigned.
        /// </summary>
        private Dictionary<string, string> editors;

        /// <summary>
        /// Unlike sharingPortalIds, this list has no initializer. Calling Add or Count on it before
        /// it is assigned throws NullReferenceException.
        /// </summary>
        private List<CFFilter> customFieldFilters;

        /// <summary>
        /// Starts false on every new instance, because a control instance lives for a single
        /// request.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Null until set; string concatenation treats null as empty, but calling a method on it
        /// throws.
        /// </summary>
        private string pendingMessage;

        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        private int gravityInstanceModuleId;

        /// <summary>
        /// A new SettingsController is created with each control instance, so nothing held on it
        /// carries over between requests.
        /// </summary>
        private SettingsController settingsController = new SettingsController();

        /// <summary>
        /// Both settings fields are null until assigned and have to be loaded before any member is
        /// read.
        /// </summary>
        private SettingsController.NewsPortalSettings portalSettings;

        private SettingsController.NewsModuleSettings moduleSettings;

        /// <summary>
        /// Refers to the same settings object as moduleSettings once Page_Load has run; not a copy.
        /// </summary>
        private SettingsController.NewsModuleSettings moduleSettingsBackup;

        /// <summary>
        /// Initialized to an empty list, so it can be enumerated or added to without a null check.
        /// </summary>
        private List<int> sharingPortalIds = new List<int>();

        /// <summary>
        /// Ids of the custom fields whose filters take a value box; the pre-render scripts are built
        /// from them.
        /// </summary>
        private List<string> valueBoxFieldIds = new List<string>();

        /// <summary>
        /// useAdminNoSkinUrl and forumIntegrationEnabled start false, and activeCultureName starts
        /// null.
        /// </summary>
        private bool useAdminNoSkinUrl;

        private bool forumIntegrationEnabled;

        private string activeCultureName;

        /// <summary>
        /// Both page sizes default to 10. They are instance fields rather than constants, so a page
        /// size set in one request does not carry into the next.
        /// </summary>
        private int tagPageSize = 10;

        private int articlePageSize = 10;

        /// <summary>
        /// Starts false on each request: whether sharing portals are selected
        /// (PortalSharingIsSelected).
        /// </summary>
        private bool portalSharingSelected;
        #endregion
    }
}
