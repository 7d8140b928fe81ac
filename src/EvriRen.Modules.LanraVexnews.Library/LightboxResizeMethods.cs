namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>How lightbox gallery thumbnails are made; the names are the rblLightboxGalleryResizeMethod values.</summary>
    public enum LightboxResizeMethods
    {
        Shrink,
        Crop
    }
}
