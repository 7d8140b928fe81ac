using DotNetNuke.Data;
using Newtonsoft.Json;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// Stores the settings of each gallery display kind whole, as JSON, per portal (module and
    /// article null), per module (article null) or per article.
    /// </summary>
    internal static class GallerySettingsStore
    {
        public static void Save(string kind, int portalId, int? moduleId, int? articleId, object settings)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR REPLACE INTO LanraVexNews_GallerySettings (Kind, PortalID, ModuleID, ArticleID, Settings) VALUES (@p0, @p1, @p2, @p3, @p4)",
                kind, portalId, moduleId, articleId, JsonConvert.SerializeObject(settings));
        }

        /// <summary>The settings stored for exactly this scope; null when there are none.</summary>
        public static T Load<T>(string kind, int portalId, int? moduleId, int? articleId) where T : class
        {
            object json = DataProvider.Instance().ExecuteScalar(
                "SELECT Settings FROM LanraVexNews_GallerySettings WHERE Kind = @p0 AND PortalID = @p1 AND ModuleID IS @p2 AND ArticleID IS @p3",
                kind, portalId, moduleId, articleId);
            return json == null ? null : JsonConvert.DeserializeObject<T>((string)json);
        }
    }
}
