/*
 * Declares the lightbox gallery's settings type and a controller that passes the shared
 * thumbnail-gallery base this settings type and the kind name "Lightbox".
 */
using EvriRen.Modules.LanraVexNews;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>Settings of the lightbox gallery (thumbnail grid opening a lightbox) shown in articles.</summary>
    public class LightboxController : ThumbnailGalleryController<LightboxController.LightboxSettings>
    {
        public LightboxController() : base("Lightbox") { }

        public class LightboxSettings : ThumbnailGallerySettings
        {
            public int JpegQuality { get; set; } = 85;
            public bool ShowLightBoxTitle { get; set; }
            public bool ShowLightBoxDescription { get; set; }
            /// <summary>
            /// Unlike the Chameleon settings, Responsive is a plain setting here, not derived from
            /// a height reference, and it starts as true.
            /// </summary>
            public bool Responsive { get; set; } = true;
            public LightboxResizeMethods ThumbnailResizeMethod { get; set; } = LightboxResizeMethods.Crop;
            public GalleryLightboxType GalleryLightbox { get; set; }
        }
    }
}
