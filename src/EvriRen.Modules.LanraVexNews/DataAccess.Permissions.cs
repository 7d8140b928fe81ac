/*
 * Reads the category lists of user and role permission records, with category names, and deletes
 * user permission records. The four public readers differ only in the table they pass (user or
 * role) and in whether they ask for the show list or the add-to list. CategoriesWithNames builds
 * the single query that all four share.
 */
using System.Data;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>Permission category lists with names, for the permission grids.</summary>
    public partial class DataAccess
    {
        /// <summary>Columns PermissionID, CategoryID, CategoryName (by name, or by index 1 and 2).</summary>
        public static DataSet GetUserPremissionsShowCategoryWithNames(int permissionId)
        {
            // Show lists are the rows stored with AddTo = 0 and add-to lists those stored with 1,
            // so one permission id reads different rows in each.
            return CategoriesWithNames(PermissionsController.UserCategoryTable, permissionId, false);
        }

        public static DataSet GetUserPremissionsAddToCategoryWithNames(int permissionId)
        {
            return CategoriesWithNames(PermissionsController.UserCategoryTable, permissionId, true);
        }

        public static DataSet GetRolePremissionsShowCategoryWithNames(int permissionId)
        {
            return CategoriesWithNames(PermissionsController.RoleCategoryTable, permissionId, false);
        }

        public static DataSet GetRolePremissionsAddToCategoryWithNames(int permissionId)
        {
            return CategoriesWithNames(PermissionsController.RoleCategoryTable, permissionId, true);
        }

        /// <summary>Deletes a user's rights record with its category lists.</summary>
        public static void DeleteUserPremissionsByPremissionID(int permissionId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "DELETE FROM " + PermissionsController.UserTable + " WHERE PermissionID = @p0", permissionId);
        }

        /// <summary>
        /// The table name is joined into the SQL text rather than passed as a parameter, so it must
        /// be one of the controller's table names.
        /// </summary>
        private static DataSet CategoriesWithNames(string table, int permissionId, bool addTo)
        {
            // The inner join drops entries whose category no longer exists, the rows are ordered
            // by name, not by id, and addTo is passed as 1 or 0.
            return DataProvider.Instance().ExecuteDataSet(
                "SELECT pc.PermissionID, pc.CategoryID, c.CategoryName FROM " + table + " pc " +
                "JOIN LanraVexNews_Categories c ON c.CategoryID = pc.CategoryID " +
                "WHERE pc.PermissionID = @p0 AND pc.AddTo = @p1 ORDER BY c.CategoryName",
                permissionId, addTo ? 1 : 0);
        }
    }
}
