using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews
{
    public partial class DataAccess
    {
        /// <summary>
        /// Whether the settings data with this id is stored (a row of LanraVexNews_SettingsData).
        /// The page calls it with 8, the flag that switches the module's settings off until the
        /// module is activated; a new site stores none.
        /// </summary>
        public static bool CheckForSettingsData(int settingsDataId)
        {
            return DataProvider.Instance().ExecuteScalar(
                "SELECT 1 FROM LanraVexNews_SettingsData WHERE SettingsDataID = @p0", settingsDataId) != null;
        }

        /// <summary>Stores the Google Maps API key and the user-location request in the portal's settings.</summary>
        public static void UpdateGooglemapsSettings(int portalId, string apiKey, bool userLocationRequest)
        {
            SettingsController.NewsPortalSettings settings = new SettingsController().GetPortalSettings(portalId, false);
            if (settings == null)
            {
                settings = new SettingsController.NewsPortalSettings();
                settings.PortalID = portalId;
            }

            settings.GoogleAPIKey = apiKey;
            settings.MapsUserLocationRequest = userLocationRequest;
            settings.InsertUpdateNewsPortalSettings(settings);
        }
    }
}
