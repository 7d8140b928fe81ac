using System;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexnews.Library
{
    public static partial class SettingsDB
    {
        /// <summary>
        /// Where a module's custom-field filters come from: the module's own set when it keeps
        /// filters or is flagged as keeping an empty set (<see cref="UpdateCFFilterFlag"/>), otherwise
        /// the portal's when the portal keeps either; null when neither does.
        /// </summary>
        public static CfFilterSettingsInicializationInfo GetCfFilterSettingsInicialization(int portalId, int moduleId)
        {
            object source = DataProvider.Instance().ExecuteScalar(
                "SELECT CASE " +
                "WHEN EXISTS (SELECT 1 FROM LanraVexNews_CFFilters WHERE ModuleID = @p1) " +
                "  OR EXISTS (SELECT 1 FROM LanraVexNews_CFFilterFlags WHERE ModuleID = @p1) THEN 0 " +
                "WHEN EXISTS (SELECT 1 FROM LanraVexNews_CFFilters WHERE PortalID = @p0 AND ModuleID IS NULL) " +
                "  OR EXISTS (SELECT 1 FROM LanraVexNews_CFFilterFlags WHERE PortalID = @p0 AND ModuleID IS NULL) THEN 1 END",
                portalId, moduleId);
            if (source == null)
            {
                return null;
            }
            return new CfFilterSettingsInicializationInfo { IsPortalFilterSettingsSource = Convert.ToInt64(source) == 1 };
        }

        /// <summary>
        /// Flags a portal (portalId, null) or module (null, moduleId) as filtering by custom fields
        /// with its own filter set although that set is empty, so that the module does not fall back
        /// to the portal's filters. Clearing the scope's filters removes the flag.
        /// </summary>
        public static void UpdateCFFilterFlag(int? portalId, int? moduleId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR IGNORE INTO LanraVexNews_CFFilterFlags (PortalID, ModuleID) VALUES (@p0, @p1)", portalId, moduleId);
        }
    }

    /// <summary>The source of a module's custom-field filters.</summary>
    public class CfFilterSettingsInicializationInfo
    {
        public bool IsPortalFilterSettingsSource { get; set; }
    }
}
