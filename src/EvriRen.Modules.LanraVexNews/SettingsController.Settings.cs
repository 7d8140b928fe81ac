/*
 * Keeps the news settings of each portal and each module instance as one JSON document per row,
 * keyed by PortalID or ModuleID. NewsSettings holds the values both levels share and sets their
 * starting values in its constructor. NewsPortalSettings and NewsModuleSettings add values of
 * their own level, and each can write a settings object back with an insert-or-replace keyed by
 * that object's own id. Every read goes through Read, which turns the stored JSON back into an
 * object or gives null when no row exists, so a caller that wants a new level's defaults must
 * build a new object itself. CopyPortalSettingsToModuleSettings moves only the shared values from
 * a portal object onto a module object.
 */
using System;
using System.Reflection;
using DotNetNuke.Data;
using Newtonsoft.Json;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// The news settings of a portal (its general settings) and of each module instance. Each
    /// settings object is stored whole as JSON: one row per portal in LanraVexNews_PortalSettings,
    /// one row per module in LanraVexNews_ModuleSettings.
    /// </summary>
    public partial class SettingsController
    {
        /// <summary>The portal's stored settings, or null when none are stored.</summary>
        public NewsPortalSettings GetPortalSettings(int portalId)
        {
            // Delegates to the two-argument overload. The flag changes nothing there, so both
            // overloads run the same query and return the same result.
            return GetPortalSettings(portalId, true);
        }

        /// <summary>The portal's stored settings, or null when none are stored.</summary>
        /// <param name="fromCache">Callers pass false; nothing is cached, the row is always read.</param>
        public NewsPortalSettings GetPortalSettings(int portalId, bool fromCache)
        {
            // The insert-or-replace in InsertUpdateNewsPortalSettings keeps one row per PortalID,
            // so the scalar read returns that row's JSON. A portal that was never saved gives
            // null, not a default object.
            return Read<NewsPortalSettings>("SELECT Settings FROM LanraVexNews_PortalSettings WHERE PortalID = @p0", portalId);
        }

        /// <summary>The module's stored settings, or null when none are stored.</summary>
        public NewsModuleSettings GetModuleSettings(NewsPortalSettings portalSettings, int moduleId)
        {
            // Delegates to the three-argument overload, which reads the same row whatever the flag
            // is.
            return GetModuleSettings(portalSettings, moduleId, true);
        }

        /// <summary>
        /// The module's stored settings as saved, or null when none are stored. The portal's
        /// settings are not merged in: the page reads them itself for the sections that follow
        /// the portal.
        /// </summary>
        /// <param name="fromCache">Callers pass false; nothing is cached, the row is always read.</param>
        public NewsModuleSettings GetModuleSettings(NewsPortalSettings portalSettings, int moduleId, bool fromCache)
        {
            // Only the module's own row is read, so a module that was never saved gives null even
            // when its portal has settings. The caller chooses between a new NewsModuleSettings
            // and copying the portal's values in.
            return Read<NewsModuleSettings>("SELECT Settings FROM LanraVexNews_ModuleSettings WHERE ModuleID = @p0", moduleId);
        }

        /// <summary>Copies every value the two share (all of NewsSettings) from the portal's settings to the module's.</summary>
        public void CopyPortalSettingsToModuleSettings(NewsPortalSettings portalSettings, NewsModuleSettings moduleSettings)
        {
            // Only the properties declared on NewsSettings are listed. PortalID, the portal's keys
            // and title values, ModuleID and every *PMSource flag of the module therefore stay as
            // they are. For example, a portal NumberOfPosts of 20 over a module's 10 leaves the
            // module at 20, while the module's ThemePMSource keeps its own value.
            foreach (PropertyInfo property in typeof(NewsSettings).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Each value is read from the portal object and written to the module object
                // through reflection. Both arguments must be non-null, because getting or setting
                // an instance property on a null target throws. The bool, number, date and string
                // values are copied as values, so the module object cannot change the portal
                // object through them.
                property.SetValue(moduleSettings, property.GetValue(portalSettings, null), null);
            }
        }

        private static T Read<T>(string sql, int id) where T : NewsSettings
        {
            // ExecuteScalar gives null when no row matches, and a NULL Settings column comes back
            // as DBNull. The as-cast turns both cases, and any other non-string value, into null,
            // so each ends as a null result rather than an exception.
            string json = DataProvider.Instance().ExecuteScalar(sql, id) as string;
            // Json.NET builds T with its parameterless constructor and then sets only the
            // properties present in the JSON. A property missing from a stored row therefore keeps
            // the constructor default below. By default a JSON key with no matching property is
            // ignored, so renaming a property drops its stored value without an error.
            return json == null ? null : JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>The settings a portal and a module share. A new object holds what a new portal or module starts with.</summary>
        public class NewsSettings
        {
            /// <summary>
            /// This body runs before the bodies of the NewsPortalSettings and NewsModuleSettings
            /// constructors, so both start from these values and then add their own. Any property
            /// not set here keeps its type's default: false, 0 or null.
            /// </summary>
            public NewsSettings()
            {
                // Counts, page sizes and image sizes.
                NumberOfPosts = 10;
                // TotalNumberOfPosts starts at 100 and NumberOfPosts at 10. They are independent
                // settings, and nothing here keeps one tied to the other.
                TotalNumberOfPosts = 100;
                PostColumns = 1;
                ColumnWidth = 200;
                NumberOfPagerLinks = 10;
                CommentsPageSize = 10;
                NumberOfRelatedArticles = 5;
                RSSNumberOfArticles = 10;
                RSSNumberOfCharacters = 250;
                // Main images start at 620 by 500 and thumbnails at 150 by 100. These, like the
                // resize, token and quality numbers below, are only starting values that a save
                // may overwrite.
                MainImageWidth = 620;
                MainImageHeight = 500;
                ThumbImageWidth = 150;
                ThumbImageHeight = 100;
                ImageResizeWidth = 1920;
                ImageResizeHeight = 1080;
                TokenWidth = 200;
                TokenHeight = 200;
                ArticleImageJpegQuality = 90;
                // WebpImageQuality (95) is a setting separate from ArticleImageJpegQuality (90).
                // EnableWebpImages is not set here, so it starts false.
                WebpImageQuality = 95;
                ExpireDateValueToAdd = 1000;
                // -1 is the "no bound category" marker.
                ModuleBoundToCategory = -1;
                // Inside this class, MainNewsPaginationType names both a property and its type. C#
                // resolves MainNewsPaginationType.ClassicalPagination to the type's member, so
                // this line assigns the property a value of the type.
                MainNewsPaginationType = MainNewsPaginationType.ClassicalPagination;
                TextEditorType = TextEditorType.TextBox;

                // Articles of every category and author, with a pager, in the Default theme.
                ShowArticles = true;
                ShowAllCategories = true;
                ShowAllAuthors = true;
                ShowPaging = true;
                // Both template folders start at the same Default path, but they are separate
                // properties, so a later save can point the list and the details at different
                // folders.
                TemplatesFolder = "/DesktopModules/LanraVexNews/App_Themes/Default";
                TemplatesFolderDetails = "/DesktopModules/LanraVexNews/App_Themes/Default";
                CommentsSource = "Standard";
                // GalleryDisplayData is a string property, so the library value is stored as text
                // inside the JSON.
                GalleryDisplayData = EvriRen.Modules.LanraVexnews.Library.GalleryDisplayTypes.CHAMELEON;
                // "" is the default ordering item of ddlOrderPostsBy.
                OrderPosts = string.Empty;
                // Forum integration off: all categories, no tab or module to open topics in.
                SimpleForumAllCategoriesDefault = true;
            }

            /// <summary>
            /// Only five bool settings of this class start true: ShowArticles, ShowAllCategories,
            /// ShowAllAuthors, ShowPaging and SimpleForumAllCategoriesDefault. Every other bool
            /// starts false.
            /// </summary>
            public bool AddCanonicalToOriginalRSSLink { get; set; }
            public bool AddFacebookInstantArticleInRss { get; set; }
            public bool AddLinkToOriginalRSS { get; set; }
            public bool AdminFuturePostsVisible { get; set; }
            public bool AllowArticleComments { get; set; }
            public bool AllowComments { get; set; }
            public bool ApproveComments { get; set; }
            public bool ArticleRating { get; set; }
            public bool AuthorProfileUseHtmlEditor { get; set; }
            public bool AuthorsCanEditTheirOwnGroup { get; set; }
            public bool AuthorsCanEditTheirOwnProfile { get; set; }
            public bool AutoAddChildCategories { get; set; }
            public bool AutomaticallyDisplayGalleryInArticle { get; set; }
            public bool AutomaticallySetMainArticleImage { get; set; }
            public bool CFEnableGroupSelection { get; set; }
            public bool CFShowOnlyFilledItems { get; set; }
            public bool CategoriesSelectionExpanded { get; set; }
            public bool CategoryInArticleLink { get; set; }
            public bool ContactEmailByArticle { get; set; }
            public bool ContactFormAddArticleTitleToSubject { get; set; }
            public bool ContactFormAddArticleUrl { get; set; }
            public bool ContactFormCityRequired { get; set; }
            public bool ContactFormCityVisible { get; set; }
            public bool ContactFormCompanyRequired { get; set; }
            public bool ContactFormCompanyVisible { get; set; }
            public bool ContactFormCountryRequired { get; set; }
            public bool ContactFormCountryVisible { get; set; }
            public bool ContactFormEmailUseAgreement { get; set; }
            public bool ContactFormEnableCaptcha { get; set; }
            public bool ContactFormMobileRequired { get; set; }
            public bool ContactFormMobileVisible { get; set; }
            public bool ContactFormPostalCodeRequired { get; set; }
            public bool ContactFormPostalCodeVisible { get; set; }
            public bool ContactFormRegionRequired { get; set; }
            public bool ContactFormRegionVisible { get; set; }
            public bool ContactFormStreetRequired { get; set; }
            public bool ContactFormStreetVisible { get; set; }
            public bool ContactFormTelephoneRequired { get; set; }
            public bool ContactFormTelephoneVisible { get; set; }
            public bool ContactFormTermsAndConditionsAgreement { get; set; }
            public bool ContactFormWebsiteRequired { get; set; }
            public bool ContactFormWebsiteVisible { get; set; }
            public bool ControlBarInArticleDetails { get; set; }
            public bool ControlBarInArticleList { get; set; }
            public bool CreateAMPArticles { get; set; }
            public bool DisplayAsTable { get; set; }
            public bool DisplayMainArticleImageInGallery { get; set; }
            public bool DisqusOnline { get; set; }
            public bool DynamicModuleConatinerTitle { get; set; }
            public bool EnableArticleVoting { get; set; }
            public bool EnableAuthorAliases { get; set; }
            public bool EnableCAPTCHA { get; set; }
            public bool EnableCanonicalLink { get; set; }
            public bool EnableFacebook { get; set; }
            public bool EnableGalleryIntegration { get; set; }
            public bool EnableJournal { get; set; }
            public bool EnableJournalComment { get; set; }
            public bool EnableLinkedIn { get; set; }
            public bool EnableOpenGraph { get; set; }
            public bool EnableOpenGraphTemplateSelection { get; set; }
            public bool EnablePaidContent { get; set; }
            public bool EnableRelatedArticles { get; set; }
            public bool EnableStructuredData { get; set; }
            public bool EnableStructuredDataTemplateSelection { get; set; }
            public bool EnableThemeChange { get; set; }
            public bool EnableTwitter { get; set; }
            public bool EnableTwitterCards { get; set; }
            public bool EnableTwitterCardsTemplateSelection { get; set; }
            public bool EnableWebpImages { get; set; }
            public bool FeaturedArticles { get; set; }
            public bool FeaturedOnTop { get; set; }
            public bool FilterByArticleID { get; set; }
            public bool FilterByArticlesOpenArticleDetails { get; set; }
            public bool FilterByCustomFields { get; set; }
            public bool FilterByTags { get; set; }
            public bool GalleryOrderByDesc { get; set; }
            public bool GetAlreadyIndexedContent { get; set; }
            public bool HideUnlocalizedItems { get; set; }
            public bool ImportedRSSShowAsLink { get; set; }
            public bool InsertImageIntoRSS { get; set; }
            public bool IsModuleSearchable { get; set; }
            public bool IsSocialInstance { get; set; }
            public bool OpenArticleByDateIfThereIsOnlyOne { get; set; }
            public bool OpenArticleLinkInListMode { get; set; }
            public bool OpenCategoryArticleIfThereIsOnlyOne { get; set; }
            public bool OpenCategoryFirstArticle { get; set; }
            public bool OpenFirstArticle { get; set; }
            public bool OpenFirstArticleByDate { get; set; }
            public bool OpenRSSLinksInNewWindow { get; set; }
            public bool OverrideOnlyFiltersPassedByQueryString { get; set; }
            public bool PassCategoryID { get; set; }
            public bool PostImageToJournal { get; set; }
            public bool PostSubtitleToJournal { get; set; }
            public bool PostSummaryToJournal { get; set; }
            public bool PostTitleToJournal { get; set; }
            public bool PreventArticleDeletion { get; set; }
            public bool QueryModulePermissions { get; set; }
            public bool QueryPermissionsPerArticles { get; set; }
            public bool RedirectToAnotherInstance { get; set; }
            public bool ReplaceDNNSharpMyTokens { get; set; }
            public bool ReplaceDNNTokens { get; set; }
            public bool ResizeUploadImage { get; set; }
            public bool RssShowArticleImage { get; set; }
            public bool ShowAllAuthors { get; set; }
            public bool ShowAllCategories { get; set; }
            public bool ShowArticles { get; set; }
            public bool ShowAuthorsGroupProfile { get; set; }
            public bool ShowAuthorsProfile { get; set; }
            public bool ShowCommentsFromAllPortals { get; set; }
            public bool ShowCommentsGDPRComplianceAgreement { get; set; }
            public bool ShowCommentsOnPaidContent { get; set; }
            public bool ShowCommentsRating { get; set; }
            public bool ShowDocumentsWithoutPermissions { get; set; }
            public bool ShowImageGalleryOnPaidContent { get; set; }
            public bool ShowInAllModules { get; set; }
            public bool ShowOnlyEvents { get; set; }
            public bool ShowPaging { get; set; }
            public bool ShowRSSLink { get; set; }
            public bool ShowThreadedComments { get; set; }
            public bool ShowWrittenComments { get; set; }
            public bool ShrinkMain { get; set; }
            public bool ShrinkThumb { get; set; }
            public bool SimpleForumAllCategoriesDefault { get; set; }
            public bool StripRSSHtml { get; set; }
            public bool TokenDescription { get; set; }
            public bool TokenLightBox { get; set; }
            public bool TokenResizeCrop { get; set; }
            public bool TokenTitle { get; set; }
            public bool UseANDOperatorByCategory { get; set; }
            public bool UseGalleryDefault { get; set; }
            public bool UserCanEditOnlyTheirArticles { get; set; }
            public bool UserCanSeeOnlyTheirGalleries { get; set; }
            public bool UserCanSeeOnlyTheirImages { get; set; }
            public bool UserIDInLink { get; set; }

            /// <summary>
            /// These byte settings are not set in the constructor, so they start at 0 and are
            /// written to the JSON as plain numbers.
            /// </summary>
            public byte CFUserSelectionType { get; set; }
            public byte ExpireDateValueType { get; set; }
            public byte PublishDateValueType { get; set; }

            /// <summary>
            /// RestrictionByDateRange starts null and is written to the JSON as null until it is
            /// set.
            /// </summary>
            public short? RestrictionByDateRange { get; set; }

            /// <summary>
            /// Int settings that the constructor does not set start at 0; ArticleLimit and
            /// WorkflowId are among them. ModuleBoundToCategory is the only one that starts
            /// negative, at -1.
            /// </summary>
            public int ArticleImageJpegQuality { get; set; }
            public int ArticleLimit { get; set; }
            public int CanonicalLinksNewsModuleId { get; set; }
            public int CanonicalLinksNewsTabId { get; set; }
            public int ColumnWidth { get; set; }
            public int CommentsPageSize { get; set; }
            public int CommentsSortingOrder { get; set; }
            public int ExpireDateValueToAdd { get; set; }
            public int ImageResizeHeight { get; set; }
            public int ImageResizeWidth { get; set; }
            public int LimitSummaryCharacters { get; set; }
            public int LimitTitleCharacters { get; set; }
            public int MainImageHeight { get; set; }
            public int MainImageWidth { get; set; }
            public int ModuleBoundToCategory { get; set; }
            public int ModuleToOpenFacebookDetails { get; set; }
            public int ModuleToOpenGroupActivity { get; set; }
            public int ModuleToOpenLinkedInDetails { get; set; }
            public int ModuleToOpenTwitterDetails { get; set; }
            public int ModuleToOpenUserActivity { get; set; }
            public int NumberOfPagerLinks { get; set; }
            public int NumberOfPosts { get; set; }
            public int NumberOfRelatedArticles { get; set; }
            public int PastEventsLimitDays { get; set; }
            public int PostColumns { get; set; }
            public int RSSNumberOfArticles { get; set; }
            public int RSSNumberOfCharacters { get; set; }
            public int SimpleForumModuleIdToOpenTopic { get; set; }
            public int SimpleForumTabIdToOpenTopic { get; set; }
            public int StaringArticle { get; set; }
            public int SubtitleLimit { get; set; }
            public int TextEditorArticleMaxChar { get; set; }
            public int TextEditorMaxChar { get; set; }
            public int ThumbImageHeight { get; set; }
            public int ThumbImageWidth { get; set; }
            public int TokenHeight { get; set; }
            public int TokenWidth { get; set; }
            public int TotalNumberOfPosts { get; set; }
            public int WebpImageQuality { get; set; }
            public int WorkflowId { get; set; }

            /// <summary>
            /// These nullable ids start null. Json.NET writes null for them and reads null back, so
            /// null survives a save and a load unchanged.
            /// </summary>
            public int? CFSelectedGroup { get; set; }
            public int? GalleryCategoryID { get; set; }
            public int? OrderByCustomFieldID { get; set; }
            public int? SimpleForumDefaultCategory { get; set; }

            /// <summary>
            /// Both dates start null. They are stored inside the JSON text, not as database date
            /// columns, so no query can filter rows by them.
            /// </summary>
            public DateTime? ExpireDateValue { get; set; }
            public DateTime? PublishDateValue { get; set; }

            /// <summary>
            /// Strings that the constructor does not set start null, not empty. Only
            /// TemplatesFolder, TemplatesFolderDetails, CommentsSource, GalleryDisplayData and
            /// OrderPosts have starting values, and OrderPosts is the only one that starts empty.
            /// </summary>
            public string AMPArticleTemplate { get; set; }
            public string AMPArticleTheme { get; set; }
            public string ArticleCommentsTemplate { get; set; }
            public string ArticleDetailsDisplayStyle { get; set; }
            public string ArticleDetailsTemplate { get; set; }
            public string ArticleDetailsTemplateGroup { get; set; }
            public string ArticleDetailsTheme { get; set; }
            public string ArticleDisplayControl { get; set; }
            public string ArticleListDisplayStyle { get; set; }
            public string ArticleListTemplate { get; set; }
            public string ArticleListTemplateGroup { get; set; }
            public string ArticleListTheme { get; set; }
            public string CCEmailsForAuthors { get; set; }
            public string CommentsAvatarProvider { get; set; }
            public string CommentsSource { get; set; }
            public string CommentsTheme { get; set; }
            public string CustomResxFolder { get; set; }
            public string DetailsDocumentsTemplate { get; set; }
            public string DetailsLinksTemplate { get; set; }
            public string DetailsRelatedArticlesTemplate { get; set; }
            public string DisqusID { get; set; }
            /// <summary>
            /// These access tokens and ids are shared settings. CopyPortalSettingsToModuleSettings
            /// copies them onto a module object, and each module row saved afterwards keeps its own
            /// copy in its JSON.
            /// </summary>
            public string FacebookAccessToken { get; set; }
            public string FacebookColorScheme { get; set; }
            public string FacebookID { get; set; }
            public string FacebookNumOfComments { get; set; }
            public string FacebookPostToIDAndToken { get; set; }
            public string FacebookUserID { get; set; }
            public string GalleryDisplayData { get; set; }
            public string GalleryPosition { get; set; }
            public string LinkedInAccessToken { get; set; }
            public string LinkedInPostToID { get; set; }
            public string ListCommentsTemplate { get; set; }
            public string ListDocumentsTemplate { get; set; }
            public string ListLinksTemplate { get; set; }
            public string ListRelatedArticlesTemplate { get; set; }
            public string OpenGraphTemplate { get; set; }
            public string OpenInTab { get; set; }
            public string OpenLinksInPage { get; set; }
            public string OrderPosts { get; set; }
            public string OrderPostsType { get; set; }
            public string PastEventsLimit { get; set; }
            public string RSSArticleData { get; set; }
            public string RSSUrl { get; set; }
            public string RelatedArticlesSorting { get; set; }
            public string StructuredDataTemplate { get; set; }
            public string TemplatesFolder { get; set; }
            public string TemplatesFolderDetails { get; set; }
            public string TokenCSSClass { get; set; }
            public string TwitterAccessSecret { get; set; }
            public string TwitterAccessToken { get; set; }
            public string TwitterCardsTemplate { get; set; }

            public MainNewsPaginationType MainNewsPaginationType { get; set; }

            public TextEditorType TextEditorType { get; set; }

            /// <summary>
            /// CropResizeMode, EventsAddEditFormDefault, DirectPublishDefaultState and
            /// FilterRelatedArticlesBy are not set in the constructor, so each starts at its type's
            /// default value.
            /// </summary>
            public CropResizeMode CropResizeMode { get; set; }

            public EventsAddEditFormDefault EventsAddEditFormDefault { get; set; }

            public DirectPublishState DirectPublishDefaultState { get; set; }

            public FilterRelatedArticlesBy FilterRelatedArticlesBy { get; set; }
        }

        /// <summary>A portal's general settings.</summary>
        public class NewsPortalSettings : NewsSettings
        {
            /// <summary>
            /// Runs after the NewsSettings constructor, so a new portal object has all the shared
            /// starting values plus these two title values.
            /// </summary>
            public NewsPortalSettings()
            {
                PageTitleTemplate = "{PostTitle}";
                TitleItemSeparator = "-";
            }

            /// <summary>
            /// CustomRoles, MapsUserLocationRequest and UseAdminNoSkinUrl exist only at portal
            /// level, so copying settings to a module never carries them.
            /// </summary>
            public bool CustomRoles { get; set; }
            public bool MapsUserLocationRequest { get; set; }
            public bool UseAdminNoSkinUrl { get; set; }

            /// <summary>
            /// PortalID is both the row key on save and part of the stored JSON. A loaded object
            /// takes it from the JSON, which matches the row because both were written from the
            /// same value.
            /// </summary>
            public int PortalID { get; set; }

            // The Facebook, LinkedIn and Twitter app keys are kept as stored (encoded); the page
            // reads them through DataAccess.DecodeData.
            public string FacebookAppID { get; set; }
            public string FacebookAppSecret { get; set; }
            public string GoogleAPIKey { get; set; }
            public string GoogleRecaptchaSecretKey { get; set; }
            public string GoogleRecaptchaSiteKey { get; set; }
            public string LinkedInClientID { get; set; }
            public string LinkedInClientSecret { get; set; }
            public string PageTitleTemplate { get; set; }
            public string TitleItemSeparator { get; set; }
            public string TwitterConsumerKey { get; set; }
            public string TwitterConsumerSecret { get; set; }

            /// <summary>Stores the given settings as the row of their PortalID, replacing a stored one.</summary>
            public void InsertUpdateNewsPortalSettings(NewsPortalSettings settings)
            {
                // The argument is written, not this instance, so any instance can save any
                // portal's settings. The whole runtime object is serialized, portal-only values
                // included. A later save for the same PortalID overwrites the earlier one.
                DataProvider.Instance().ExecuteNonQuery(
                    "INSERT OR REPLACE INTO LanraVexNews_PortalSettings (PortalID, Settings) VALUES (@p0, @p1)",
                    settings.PortalID, JsonConvert.SerializeObject(settings));
            }
        }

        /// <summary>One module instance's settings. Each *PMSource is true when that section follows the portal.</summary>
        public class NewsModuleSettings : NewsSettings
        {
            /// <summary>
            /// Runs after the NewsSettings constructor, so a new module starts from the shared
            /// defaults, not from its portal's values. CopyPortalSettingsToModuleSettings has to be
            /// called to bring the portal's values in.
            /// </summary>
            public NewsModuleSettings()
            {
                // A new module follows the portal in every section.
                AdvancedArticlePMSource = true;
                ArticleImagePMSource = true;
                ArticlePMSource = true;
                ArticleRatingApprovePMSource = true;
                AuthorsProfilePMSource = true;
                CanonicalURLPMSource = true;
                CommentsPMSource = true;
                ContentFormatingPMSource = true;
                CustomFieldsPMSource = true;
                DNNSearchIntegrationPMSource = true;
                ImageInPostPMSource = true;
                ImageUploadPMSource = true;
                ImportedRSSPMSource = true;
                LanraVexGalleryIntegrationPMSource = true;
                MainDisplayPMSource = true;
                MetaAndStructuredDataPMSource = true;
                PaidContetPMSource = true;
                PerformanceSettingsPMSource = true;
                PermissionsPMSource = true;
                RelatedArticlesPrintRSSPMSource = true;
                SocialSharingPMSource = true;
                ThemePMSource = true;
            }

            public bool AdvancedArticlePMSource { get; set; }
            public bool ArticleImagePMSource { get; set; }
            public bool ArticlePMSource { get; set; }
            public bool ArticleRatingApprovePMSource { get; set; }
            public bool AuthorsProfilePMSource { get; set; }
            public bool CanonicalURLPMSource { get; set; }
            public bool CommentsPMSource { get; set; }
            public bool ContentFormatingPMSource { get; set; }
            public bool CustomFieldsPMSource { get; set; }
            public bool DNNSearchIntegrationPMSource { get; set; }
            public bool ImageInPostPMSource { get; set; }
            public bool ImageUploadPMSource { get; set; }
            public bool ImportedRSSPMSource { get; set; }
            public bool LanraVexGalleryIntegrationPMSource { get; set; }
            public bool MainDisplayPMSource { get; set; }
            public bool MetaAndStructuredDataPMSource { get; set; }
            public bool PaidContetPMSource { get; set; }
            public bool PerformanceSettingsPMSource { get; set; }
            public bool PermissionsPMSource { get; set; }
            public bool RelatedArticlesPrintRSSPMSource { get; set; }
            public bool SocialSharingPMSource { get; set; }
            public bool ThemePMSource { get; set; }
            /// <summary>
            /// UseGeneralSettingsAll is the only bool of this class that the constructor leaves
            /// false, even though every *PMSource flag starts true.
            /// </summary>
            public bool UseGeneralSettingsAll { get; set; }

            /// <summary>
            /// ModuleID keys the row on save and starts at 0. A settings object saved before
            /// ModuleID is set is therefore written as the row for ModuleID 0.
            /// </summary>
            public int ModuleID { get; set; }

            /// <summary>Stores the given settings (not necessarily this object) as the row of their ModuleID, replacing a stored one.</summary>
            public void InsertUpdateNewsModuleSettings(NewsModuleSettings settings)
            {
                // The whole object is serialized, so a module row carries a full copy of the
                // shared values, including any copied from the portal. A later portal save leaves
                // this row unchanged until the values are copied and saved again.
                DataProvider.Instance().ExecuteNonQuery(
                    "INSERT OR REPLACE INTO LanraVexNews_ModuleSettings (ModuleID, Settings) VALUES (@p0, @p1)",
                    settings.ModuleID, JsonConvert.SerializeObject(settings));
            }
        }
    }
}
