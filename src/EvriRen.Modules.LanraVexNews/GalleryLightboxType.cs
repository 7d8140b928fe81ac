namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// How a gallery opens an item; the numbers are the values of the rblGalleryLightbox items,
    /// in item order.
    /// </summary>
    public enum GalleryLightboxType
    {
        /// <summary>The default lightbox, selected first for every gallery kind.</summary>
        chaffle_420_480 = 0,
        /// <summary>A plain lightbox without effects.</summary>
        simple = 1,
        /// <summary>No lightbox: the item shows in place (not offered by the lightbox gallery).</summary>
        none = 2,
        /// <summary>Opens the item in the linked gravity gallery instance (offered only with a link).</summary>
        gravityGalleryPage = 3,
        /// <summary>The gravity gallery's own lightbox (offered only by the gravity gallery).</summary>
        gravityGalleryLightbox = 4
    }
}
