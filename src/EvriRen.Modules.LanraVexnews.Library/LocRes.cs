using EvriRen.Modules.LanraVexNews.DesktopModules;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Texts of the module's shared resource file that the code sets itself.
    /// </summary>
    public static class LocRes
    {
        /// <summary>Notice for users who are not administrators when the settings are switched off.</summary>
        public static string SettingsDeactivatedNotAdmin => SharedResources.Text(nameof(SettingsDeactivatedNotAdmin));
    }
}
