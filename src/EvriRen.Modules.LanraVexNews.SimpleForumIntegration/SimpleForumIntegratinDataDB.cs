using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotNetNuke.Data;
using OtherModules;

namespace EvriRen.Modules.LanraVexNews.SimpleForumIntegration
{
    /// <summary>A forum module instance: the page and the module that show it.</summary>
    public class SimpleForumInstanceInfo
    {
        public string TabName { get; set; }
        public string ModuleTitle { get; set; }
        public int ModuleID { get; set; }
        public int TabID { get; set; }
    }

    public static class SimpleForumIntegratinDataDB
    {
        /// <summary>The forum module's instances on the portal.</summary>
        public static List<SimpleForumInstanceInfo> GetForumInstances(int portalId)
        {
            return ForumModule.GetInstances(portalId).Rows.Cast<DataRow>().Select(r => new SimpleForumInstanceInfo
            {
                TabName = (string)r["TabName"],
                ModuleTitle = (string)r["ModuleTitle"],
                ModuleID = Convert.ToInt32(r["ModuleID"]),
                TabID = Convert.ToInt32(r["TabID"])
            }).ToList();
        }

        /// <summary>Removes the portal-wide links of news categories to the forum (those of no module).</summary>
        public static void DelCategoryNewsLinksByPortalID(int portalId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "DELETE FROM LanraVexNews_ForumCategoryLinks WHERE PortalID = @p0 AND ModuleID IS NULL", portalId);
        }

        /// <summary>Removes a module's links of news categories to the forum.</summary>
        public static void DelCategoryNewsLinksByModuleID(int moduleId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "DELETE FROM LanraVexNews_ForumCategoryLinks WHERE ModuleID = @p0", moduleId);
        }
    }
}
