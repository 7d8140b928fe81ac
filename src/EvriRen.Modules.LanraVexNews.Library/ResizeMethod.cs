namespace EvriRen.Modules.LanraVexNews.Library
{
    /// <summary>How gravity gallery thumbnails are made; the numbers are the rblGravityGalleryResizeMethod values.</summary>
    public enum ResizeMethod
    {
        /// <summary>The whole image, shrunk to fit inside the thumbnail size.</summary>
        Shrink = 0,
        /// <summary>The image cropped to fill the thumbnail size.</summary>
        Crop = 1
    }
}
