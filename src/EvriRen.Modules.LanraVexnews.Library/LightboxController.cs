using EvriRen.Modules.LanraVexNews;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>Settings of the lightbox gallery (thumbnail grid opening a lightbox) shown in articles.</summary>
    public class LightboxController
    {
        private const string Kind = "Lightbox";

        public class LightboxSettings
        {
            public int PortalID { get; set; }
            public int? ModuleID { get; set; }
            public int? ArticleID { get; set; }
            public int ThumbWidth { get; set; } = 150;
            public int ThumbHeight { get; set; } = 150;
            public int NumOfColumns { get; set; } = 4;
            public int ItemsPerPage { get; set; } = 20;
            public int JpegQuality { get; set; } = 85;
            public string GalleryTheme { get; set; }
            public bool ShowTitle { get; set; }
            public bool ShowDescription { get; set; }
            public bool ShowLightBoxTitle { get; set; }
            public bool ShowLightBoxDescription { get; set; }
            public bool Responsive { get; set; } = true;
            public LightboxResizeMethods ThumbnailResizeMethod { get; set; } = LightboxResizeMethods.Crop;
            public GalleryLightboxType GalleryLightbox { get; set; }
        }

        /// <summary>Stores the settings for their portal, module or article, replacing what was there.</summary>
        public void InsertUpdateSettings(LightboxSettings settings)
        {
            GallerySettingsStore.Save(Kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>The portal-wide settings; null when none are stored.</summary>
        public LightboxSettings GetSettings(int portalId)
        {
            return GallerySettingsStore.Load<LightboxSettings>(Kind, portalId, null, null);
        }

        /// <summary>The settings of a module; null when none are stored.</summary>
        public LightboxSettings GetSettings(int portalId, int moduleId)
        {
            return GallerySettingsStore.Load<LightboxSettings>(Kind, portalId, moduleId, null);
        }
    }
}
