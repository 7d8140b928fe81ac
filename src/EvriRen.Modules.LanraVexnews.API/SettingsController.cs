namespace EvriRen.Modules.LanraVexnews.API
{
    /// <summary>
    /// Imported with "using static" by the settings page, which uses none of its members.
    /// </summary>
    public static class SettingsController
    {
    }
}
