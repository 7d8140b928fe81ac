namespace EvriRen.Modules.LanraVexNews.LinkManager
{
    /// <summary>
    /// Control keys of the module's administration pages.
    /// </summary>
    public static class WebEdit
    {
        /// <summary>The general (portal-wide) settings page.</summary>
        public const string UseGeneralSettingsAll = "GeneralSettings";
    }
}
