namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Settings of a gallery shown in articles as a grid of thumbnails (lightbox, audio, video).</summary>
    public class ThumbnailGallerySettings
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

    /// <summary>Stores and reads the settings of one thumbnail gallery kind.</summary>
    public abstract class ThumbnailGalleryController<T> where T : ThumbnailGallerySettings
    {
        private readonly string kind;

        protected ThumbnailGalleryController(string kind)
        {
            this.kind = kind;
        }

        /// <summary>Stores the settings for their portal, module or article, replacing what was there.</summary>
        public void InsertUpdateSettings(T settings)
        {
            GallerySettingsStore.Save(kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>The portal-wide settings; null when none are stored.</summary>
        public T GetSettings(int portalId)
        {
            return GallerySettingsStore.Load<T>(kind, portalId, null, null);
        }

        /// <summary>The settings of a module; null when none are stored.</summary>
        public T GetSettings(int portalId, int moduleId)
        {
            return GallerySettingsStore.Load<T>(kind, portalId, moduleId, null);
        }
    }

    /// <summary>Settings of the gallery module's audio gallery shown in articles.</summary>
    public class AudioGalleryController : ThumbnailGalleryController<AudioGalleryController.AudioGallerySettings>
    {
        public AudioGalleryController() : base("Audio") { }

        public class AudioGallerySettings : ThumbnailGallerySettings { }
    }

    /// <summary>Settings of the gallery module's video gallery shown in articles.</summary>
    public class VideoGalleryController : ThumbnailGalleryController<VideoGalleryController.VideoGallerySettings>
    {
        public VideoGalleryController() : base("Video") { }

        public class VideoGallerySettings : ThumbnailGallerySettings { }
    }
}
