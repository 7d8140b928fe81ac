namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Settings of the gallery module's audio gallery shown in articles.</summary>
    public class AudioGalleryController
    {
        private const string Kind = "Audio";

        public class AudioGallerySettings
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
        public void InsertUpdateSettings(AudioGallerySettings settings)
        {
            GallerySettingsStore.Save(Kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>The portal-wide settings; null when none are stored.</summary>
        public AudioGallerySettings GetSettings(int portalId)
        {
            return GallerySettingsStore.Load<AudioGallerySettings>(Kind, portalId, null, null);
        }

        /// <summary>The settings of a module; null when none are stored.</summary>
        public AudioGallerySettings GetSettings(int portalId, int moduleId)
        {
            return GallerySettingsStore.Load<AudioGallerySettings>(Kind, portalId, moduleId, null);
        }
    }
}
