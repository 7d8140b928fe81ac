namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Settings of the gallery module's video gallery shown in articles.</summary>
    public class VideoGalleryController
    {
        private const string Kind = "Video";

        public class VideoGallerySettings
        {
            public int PortalID { get; set; }
            public int? ModuleID { get; set; }
            public int? ArticleID { get; set; }
            public int ThumbWidth { get; set; } = 150;
            public int ThumbHeight { get; set; } = 150;
            public int NumOfColumns { get; set; } = 4;
            public int ItemsPerPage { get; set; } = 20;
            public string GalleryTheme { get; set; }
            public bool ShowTitle { get; set; }
            public bool ShowDescription { get; set; }
        }

        /// <summary>Stores the settings for their portal, module or article, replacing what was there.</summary>
        public void InsertUpdateSettings(VideoGallerySettings settings)
        {
            GallerySettingsStore.Save(Kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>The portal-wide settings; null when none are stored.</summary>
        public VideoGallerySettings GetSettings(int portalId)
        {
            return GallerySettingsStore.Load<VideoGallerySettings>(Kind, portalId, null, null);
        }

        /// <summary>The settings of a module; null when none are stored.</summary>
        public VideoGallerySettings GetSettings(int portalId, int moduleId)
        {
            return GallerySettingsStore.Load<VideoGallerySettings>(Kind, portalId, moduleId, null);
        }
    }
}
