namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>The ddlGalleryDisplayType values (stored as GalleryDisplayData) of the kinds the page switches on.</summary>
    public static class GalleryDisplayTypes
    {
        public const string CHAMELEON = "GalleryThumbnails";
        public const string LIGHTBOX = "GalleryFull";
        public const string GRAVITY = "GalleryAlbum";
    }
}
