/*
 * Reports whether the forum module is installed on a portal, together with its licence flags and
 * its version as three numbers.
 */
using System;
using OtherModules;

namespace EvriRen.Modules.LanraVexNews.SimpleForumIntegration
{
    public static class SimpleForumCheck
    {
        /// <summary>Whether the forum module is installed on the portal, its version and its licence state.</summary>
        public static SimpleForumInstallInfo IsSimpleForumInstalled(int portalId)
        {
            Version version = ForumModule.InstalledVersion(portalId);
            // A null version is treated as not installed: every flag stays false and the version
            // array is empty, not null.
            if (version == null)
            {
                return new SimpleForumInstallInfo { versionField = new int[0] };
            }
            // Version.Build is -1 when a version has only two parts, so Math.Max turns 3.2 into
            // {3, 2, 0}.
            return new SimpleForumInstallInfo
            {
                IsForumInstalled = true,
                IsForumActivated = ForumModule.IsActivated,
                IsDemo = ForumModule.IsDemo,
                IsDemoValid = ForumModule.IsDemoValid,
                versionField = new[] { version.Major, version.Minor, Math.Max(version.Build, 0) }
            };
        }
    }
}
