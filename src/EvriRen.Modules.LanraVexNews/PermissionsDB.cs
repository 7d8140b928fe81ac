using System;
using System.Collections.Generic;
using System.Linq;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Queries on the stored role rights (see PermissionsController).</summary>
    public static class PermissionsDB
    {
        /// <summary>
        /// Deletes the stored role rights at the level (moduleId null = portal) of every role that is
        /// not in roleIds, a list like "3, 7" of the roles the grid showed.
        /// </summary>
        public static void DeleteRolesIfCustomRolesEnabled(int portalId, int? moduleId, string roleIds)
        {
            List<object> args = new List<object> { portalId, moduleId };
            args.AddRange(roleIds.Split(',').Select(id => (object)Convert.ToInt32(id.Trim())));
            string keep = string.Join(", ", Enumerable.Range(2, args.Count - 2).Select(i => "@p" + i));
            DataProvider.Instance().ExecuteNonQuery(
                "DELETE FROM " + PermissionsController.RoleTable + " WHERE PortalID = @p0 AND ModuleID IS @p1 AND RoleID NOT IN (" + keep + ")",
                args.ToArray());
        }

        /// <summary>
        /// True while the administrator role has no rights stored at the level (moduleId null =
        /// portal), that is until the permissions of that level are first saved.
        /// </summary>
        public static bool FirstTimePermissionsLoad(int portalId, int? moduleId, int adminRoleId)
        {
            return DataProvider.Instance().ExecuteScalar(
                "SELECT 1 FROM " + PermissionsController.RoleTable + " WHERE PortalID = @p0 AND ModuleID IS @p1 AND RoleID = @p2",
                portalId, moduleId, adminRoleId) == null;
        }
    }
}
