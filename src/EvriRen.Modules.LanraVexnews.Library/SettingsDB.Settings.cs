using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews.Common.Settings;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>News module instances of portals and the portals a module shares content with.</summary>
    public static partial class SettingsDB
    {
        private const string NewsModuleFriendlyName = "LanraVexNews";

        /// <summary>
        /// The news instances of the portal itself. The shared portals' instances are added by the
        /// callers, to the canonical-link list only.
        /// </summary>
        public static List<WhereToOpenInfo> GetNewsInstances(int portalId, List<int> sharedPortalIds)
        {
            return GetNewsInstances(portalId);
        }

        /// <summary>The news module instances placed on the portal's pages, by page name and title.</summary>
        public static List<WhereToOpenInfo> GetNewsInstances(int portalId)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT t.TabName, m.ModuleTitle, m.ModuleID, m.TabID FROM Modules m JOIN Tabs t ON t.TabID = m.TabID " +
                "WHERE m.PortalID = @p0 AND m.FriendlyName = @p1 ORDER BY t.TabName, m.ModuleTitle, m.ModuleID",
                portalId, NewsModuleFriendlyName);
            return table.Rows.Cast<DataRow>().Select(row => new WhereToOpenInfo
            {
                TabName = (string)row["TabName"],
                ModuleTitle = (string)row["ModuleTitle"],
                ModuleID = Convert.ToInt32(row["ModuleID"]),
                TabID = Convert.ToInt32(row["TabID"])
            }).ToList();
        }

        /// <summary>Every portal of the site (id and name, by id): the choices of the portal sharing list.</summary>
        public static List<KeyValuePair<int, string>> GetPortals()
        {
            DataTable table = DataProvider.Instance().ExecuteTable("SELECT PortalID, PortalName FROM Portals ORDER BY PortalID");
            return table.Rows.Cast<DataRow>().Select(row => new KeyValuePair<int, string>(Convert.ToInt32(row["PortalID"]), (string)row["PortalName"])).ToList();
        }

        /// <summary>The portals a module of this portal can share content with: every other portal.</summary>
        public static List<int> GetPortalSharingIDs(int portalId)
        {
            return Ids("SELECT PortalID FROM Portals WHERE PortalID <> @p0 ORDER BY PortalID", portalId);
        }

        /// <summary>The portals the module's saved sharing selection holds.</summary>
        public static List<int> GetPortalSharingIdList(int portalId, int moduleId)
        {
            return Ids("SELECT SharedPortalID FROM LanraVexNews_PortalSharing WHERE PortalID = @p0 AND ModuleID = @p1 ORDER BY SharedPortalID", portalId, moduleId);
        }

        /// <summary>Replaces the module's sharing selection with the given portals.</summary>
        public static void InsertUpdatePortalSharingModuleSettings(int portalId, int moduleId, List<int> sharedPortalIds)
        {
            DeletePortalSharingModuleSettings(moduleId);
            if (sharedPortalIds == null)
            {
                return;
            }

            foreach (int sharedPortalId in sharedPortalIds.Distinct())
            {
                DataProvider.Instance().ExecuteNonQuery(
                    "INSERT INTO LanraVexNews_PortalSharing (ModuleID, PortalID, SharedPortalID) VALUES (@p0, @p1, @p2)",
                    moduleId, portalId, sharedPortalId);
            }
        }

        /// <summary>Removes the module's sharing selection.</summary>
        public static void DeletePortalSharingModuleSettings(int moduleId)
        {
            DataProvider.Instance().ExecuteNonQuery("DELETE FROM LanraVexNews_PortalSharing WHERE ModuleID = @p0", moduleId);
        }

        private static List<int> Ids(string sql, params object[] args)
        {
            return DataProvider.Instance().ExecuteTable(sql, args).Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).ToList();
        }
    }
}
