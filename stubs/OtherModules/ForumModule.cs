// Stand-in for the forum module (another program, desktop module "SimpleForum"): whether and which
// version is installed on a portal, its licence, its module instances and its categories. It holds
// no licence: it never reports itself activated, and it runs as a demo whose period is over.
using System;
using System.Data;
using DotNetNuke.Data;

namespace OtherModules
{
    public static class ForumModule
    {
        /// <summary>The forum's desktop module name, also the FriendlyName of its module instances.</summary>
        public const string ModuleName = "SimpleForum";

        /// <summary>The version installed on a portal; null when the forum is not installed there.</summary>
        public static Version InstalledVersion(int portalId)
        {
            return InstalledModules.OnPortal(ModuleName, portalId);
        }

        /// <summary>Always false: the stand-in has no activation.</summary>
        public static bool IsActivated
        {
            get { return false; }
        }

        /// <summary>Always true: without an activation the forum runs as a demo.</summary>
        public static bool IsDemo
        {
            get { return true; }
        }

        /// <summary>Always false: the stand-in's demo period is over.</summary>
        public static bool IsDemoValid
        {
            get { return false; }
        }

        /// <summary>The portal's forum instances: TabName, ModuleTitle, ModuleID, TabID.</summary>
        public static DataTable GetInstances(int portalId)
        {
            return DataProvider.Instance().ExecuteTable(
                "SELECT t.TabName, m.ModuleTitle, m.ModuleID, m.TabID FROM Modules m JOIN Tabs t ON t.TabID = m.TabID " +
                "WHERE m.PortalID = @p0 AND m.FriendlyName = @p1 ORDER BY t.TabName, m.ModuleTitle", portalId, ModuleName);
        }

        /// <summary>The portal's forum categories: CategoryID, Name.</summary>
        public static DataTable GetCategories(int portalId)
        {
            return DataProvider.Instance().ExecuteTable(
                "SELECT CategoryID, Name FROM Forum_Categories WHERE PortalID = @p0 ORDER BY Name", portalId);
        }
    }
}
