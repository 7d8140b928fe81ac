using EvriRen.Modules.LanraVexNews.Library;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Settings of the gallery module's gravity gallery (album) shown in articles.</summary>
    public static class GravityGalleryController
    {
        private const string Kind = "Gravity";

        /// <summary>Stores the settings for their portal, module or article, replacing what was there.</summary>
        public static void InsertUpdateSettings(GravityGallerySettings settings)
        {
            GallerySettingsStore.Save(Kind, settings.PortalID, settings.ModuleID, settings.ArticleID, settings);
        }

        /// <summary>The portal-wide settings; null when none are stored.</summary>
        public static GravityGallerySettings LoadSettings(int portalId)
        {
            return GallerySettingsStore.Load<GravityGallerySettings>(Kind, portalId, null, null);
        }

        /// <summary>The settings of a module; null when none are stored.</summary>
        public static GravityGallerySettings LoadSettings(int portalId, int moduleId)
        {
            return GallerySettingsStore.Load<GravityGallerySettings>(Kind, portalId, moduleId, null);
        }
    }
}
