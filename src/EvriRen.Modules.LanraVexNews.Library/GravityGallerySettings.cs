namespace EvriRen.Modules.LanraVexNews.Library
{
    /// <summary>Settings of the gravity gallery (album) display; stored by GravityGalleryController.</summary>
    public class GravityGallerySettings
    {
        public int PortalID { get; set; }
        public int? ModuleID { get; set; }
        public int? ArticleID { get; set; }
        public int ThumbnailWidth { get; set; } = 150;
        public int ThumbnailHeight { get; set; } = 150;
        public int ItemsPerPage { get; set; } = 20;
        public int JpegQuality { get; set; } = 85;
        public string Template { get; set; }
        public GalleryLightboxType GalleryLightbox { get; set; }
        public ResizeMethod ThumbnailResizeMethod { get; set; } = ResizeMethod.Crop;
        public bool EnablePagination { get; set; }
        public bool DisplayTitle { get; set; }
        public bool DisplayDescription { get; set; }
        public bool DisplayTitleInLightbox { get; set; }
        public bool DisplayDescriptionInLightbox { get; set; }
        public bool ShowLinkToGravityGallery { get; set; }
        /// <summary>The tab and module of the linked gravity gallery instance, when a link is shown.</summary>
        public int? GravityModuleTabId { get; set; }
        public int? GravityModuleModuleId { get; set; }
    }
}
