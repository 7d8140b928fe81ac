// Stand-in for the platform's record of installed desktop modules (tables DesktopModules and
// PortalDesktopModules, created by src/Schema/50-gallery.sql), as the other modules' stand-ins read it.
using System;
using DotNetNuke.Data;

namespace OtherModules
{
    internal static class InstalledModules
    {
        /// <summary>The version of a desktop module installed on the host; null when it is not installed.</summary>
        public static Version OnHost(string moduleName)
        {
            object version = DataProvider.Instance().ExecuteScalar(
                "SELECT Version FROM DesktopModules WHERE ModuleName = @p0", moduleName);
            return version == null ? null : Version.Parse((string)version);
        }

        /// <summary>The version of a desktop module installed on a portal; null when it is not installed there.</summary>
        public static Version OnPortal(string moduleName, int portalId)
        {
            object version = DataProvider.Instance().ExecuteScalar(
                "SELECT d.Version FROM DesktopModules d JOIN PortalDesktopModules p ON p.DesktopModuleID = d.DesktopModuleID " +
                "WHERE d.ModuleName = @p0 AND p.PortalID = @p1", moduleName, portalId);
            return version == null ? null : Version.Parse((string)version);
        }
    }
}
