using EvriRen.Modules.LanraVexNews;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>Settings of the Chameleon gallery (main image with thumbnails) shown in articles.</summary>
    public class ChameleonController
    {
        private const string Kind = "Chameleon";

        /// <summary>What the main image height refers to; the numbers are the ddlChameleonGalleryHeightType values.</summary>
        public enum HeightReference
        {
            /// <summary>Fixed layout: the main image is MainImageWidth x MainImageHeight pixels.</summary>
            Fixed = -1,
            /// <summary>Fluid layout: the width is a percentage and the image is made at the responsive size.</summary>
            ResponsiveHeight = 0
        }

        /// <summary>How the main image is made from the original; the names are the rblChameleonResizeMethod values.</summary>
        public enum MainImageResizeModeMethods
        {
            Shrink,
            Crop
        }

        public class ChameleonSettings
        {
            public int PortalID { get; set; }
            public int? ModuleID { get; set; }
            public int? ArticleID { get; set; }
            /// <summary>Pixels in the fixed layout, a percentage of the container in the fluid layout.</summary>
            public int MainImageWidth { get; set; } = 620;
            public int MainImageHeight { get; set; } = 500;
            public HeightReference HeightReference { get; set; } = HeightReference.Fixed;
            /// <summary>Derived: true for the fluid layout.</summary>
            public bool Responsive { get; set; }
            /// <summary>The size the main image is made at; derived from the main size in the fixed layout.</summary>
            public int ResponsiveMainImageWidth { get; set; }
            public int ResponsiveMainImageHeight { get; set; }
            public int JpegQuality { get; set; } = 85;
            public string Theme { get; set; }
            public string ThemeStyle { get; set; }
            public string Template { get; set; }
            public MainImageResizeModeMethods MainImageResizeMode { get; set; } = MainImageResizeModeMethods.Crop;
            public GalleryLightboxType GalleryLightbox { get; set; }
            public bool ShowLinkToGravityGallery { get; set; }
            /// <summary>The tab and module of the gravity gallery instance that opens the details.</summary>
            public int? GravityModuleTabId { get; set; }
            public int? GravityModuleModuleId { get; set; }
        }

        /// <summary>
        /// Derives the layout from the height reference (only the fixed layout uses
        /// <see cref="HeightReference.Fixed"/>) and, in the fixed layout, the size the main image is
        /// made at from its fixed size; then stores the settings for their portal, module or article.
        /// </summary>
        public void CalculateAndSaveSettings(ChameleonSettings settings)
        {
            settings.Responsive = settings.HeightReference != HeightReference.Fixed;
            if (!settings.Responsive)
            {
                settings.ResponsiveMainImageWidth = settings.MainImageWidth;
                settings.ResponsiveMainImageHeight = settings.MainImageHeight;
            }
            GallerySettingsStore.Save(Kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>
        /// The settings stored for the portal (moduleId and articleId null), a module or an article;
        /// null when none. With inheritFromWiderScope, an article without its own settings gets its
        /// module's and a module its portal's.
        /// </summary>
        public ChameleonSettings GetSettings(int portalId, int? moduleId, int? articleId, bool inheritFromWiderScope)
        {
            ChameleonSettings settings = GallerySettingsStore.Load<ChameleonSettings>(Kind, portalId, moduleId, articleId);
            if (settings == null && inheritFromWiderScope && (moduleId.HasValue || articleId.HasValue))
            {
                return articleId.HasValue
                    ? GetSettings(portalId, moduleId, null, true)
                    : GetSettings(portalId, null, null, false);
            }
            return settings;
        }
    }
}
