using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DotNetNuke.Data;
using Newtonsoft.Json;

namespace EvriRen.Modules.LanraVexNews
{
    /// <summary>
    /// Role and user rights of the news module, for the portal (ModuleID null) or for one module
    /// instance. Each role or user has one record per level; its flags and limits are stored whole
    /// as JSON, its show-in and add-to categories as rows of their own.
    /// </summary>
    public class PermissionsController
    {
        /// <summary>The role id of the unregistered-users row.</summary>
        public const int UnregisteredUsersRoleId = -1;

        internal const string RoleTable = "LanraVexNews_RolePermissions";
        internal const string UserTable = "LanraVexNews_UserPermissions";
        internal const string RoleCategoryTable = "LanraVexNews_RolePermissionCategories";
        internal const string UserCategoryTable = "LanraVexNews_UserPermissionCategories";

        /// <summary>The rights of one role or user. Flags start false, limits null (= no limit).</summary>
        public class Permissions
        {
            [JsonIgnore] public int PortalID { get; set; }
            /// <summary>Null = the portal's rights.</summary>
            [JsonIgnore] public int? ModuleID { get; set; }
            [JsonIgnore] public int RoleID { get; set; }
            [JsonIgnore] public int UserID { get; set; }

            public bool AddArticleToAll { get; set; }
            public bool AddEditCategories { get; set; }
            public bool AddPerArticle { get; set; }
            public bool AllowComments { get; set; }
            public bool AllowToComment { get; set; }
            public bool ApproveArticles { get; set; }
            public bool ApproveComments { get; set; }
            public bool ArticleGallery { get; set; }
            public bool AuthorAlias { get; set; }
            public bool ChangeTemplate { get; set; }
            public bool ContactEmail { get; set; }
            public bool CustomFields { get; set; }
            public bool DocumentDownload { get; set; }
            public bool DocumentUpload { get; set; }
            public bool EnabledEventRegistration { get; set; }
            public bool EventRegistration { get; set; }
            public bool Events { get; set; }
            public bool Featured { get; set; }
            public bool File { get; set; }
            public bool GoogleMap { get; set; }
            public bool Link { get; set; }
            public bool Links { get; set; }
            public bool None { get; set; }
            public bool Page { get; set; }
            public bool PostToSocialNetwork { get; set; }
            public bool PublishExpire { get; set; }
            public bool SEO { get; set; }
            public bool ShowAllCategories { get; set; }
            public bool ShowCustomGallery { get; set; }
            public bool ShowSharedGallery { get; set; }
            public bool SubTitle { get; set; }
            public bool Summary { get; set; }
            public bool Tags { get; set; }
            public bool Text { get; set; }
            public bool ViewPaidContent { get; set; }

            public int? ArticleLimit { get; set; }
            public int? ImageLimit { get; set; }
            public int? VideoLimit { get; set; }
            public int? AudioLimit { get; set; }
            public int? DocumentLimit { get; set; }
            public int? LinkLimit { get; set; }
            public int? TagLimit { get; set; }
            public int? CategoryLimit { get; set; }
            public int? ExpireDateLimit { get; set; }
        }

        /// <summary>
        /// The option keys of a row's hdnSelectedPrivileges field and the flag each one sets, as the
        /// save reads them (EditSettings.SavePermissions).
        /// </summary>
        private static readonly string[][] PrivilegeKeys =
        {
            new[] { "DocumentUpload", "DocumentUpload" }, new[] { "SharedGalleries", "ShowSharedGallery" },
            new[] { "CustomGalleries", "ShowCustomGallery" }, new[] { "AddGalleryPerArticle", "AddPerArticle" },
            new[] { "PostToSocialNetwork", "PostToSocialNetwork" }, new[] { "Title", "SubTitle" },
            new[] { "SEO", "SEO" }, new[] { "Summary", "Summary" }, new[] { "Text", "Text" },
            new[] { "Page", "Page" }, new[] { "File", "File" }, new[] { "Link", "Link" },
            new[] { "NoContent", "None" }, new[] { "Tags", "Tags" }, new[] { "Gallery", "ArticleGallery" },
            new[] { "GoogleMap", "GoogleMap" }, new[] { "EventRegistration", "EnabledEventRegistration" },
            new[] { "Event", "Events" }, new[] { "Featured", "Featured" }, new[] { "PublishExpire", "PublishExpire" },
            new[] { "ChangeTemplate", "ChangeTemplate" }, new[] { "AllowComments", "AllowComments" },
            new[] { "ContactEmail", "ContactEmail" }, new[] { "Alias", "AuthorAlias" },
            new[] { "CustomFields", "CustomFields" }, new[] { "Links", "Links" }
        };

        private static readonly PropertyInfo[] Flags =
            typeof(Permissions).GetProperties().Where(p => p.PropertyType == typeof(bool)).ToArray();

        private static readonly PropertyInfo[] Limits =
            typeof(Permissions).GetProperties().Where(p => p.PropertyType == typeof(int?) && p.Name != "ModuleID").ToArray();

        /// <summary>Removes the stored rights of roles that are no longer roles of the platform.</summary>
        public void DeleteSocialGroupsIfExist()
        {
            DataProvider.Instance().ExecuteNonQuery(
                "DELETE FROM " + RoleTable + " WHERE RoleID <> @p0 AND RoleID NOT IN (SELECT RoleID FROM Roles)",
                UnregisteredUsersRoleId);
        }

        /// <summary>Stores the rights of p.RoleID at p's level and returns the record's PermissionId.</summary>
        public int InsertUpdateRolesPermission(Permissions p)
        {
            string rights = JsonConvert.SerializeObject(p);
            string key = " WHERE PortalID = @p0 AND ModuleID IS @p1 AND RoleID = @p2";
            if (DataProvider.Instance().ExecuteNonQuery("UPDATE " + RoleTable + " SET Rights = @p3" + key, p.PortalID, p.ModuleID, p.RoleID, rights) == 0)
            {
                DataProvider.Instance().ExecuteNonQuery(
                    "INSERT INTO " + RoleTable + " (PortalID, ModuleID, RoleID, Rights) VALUES (@p0, @p1, @p2, @p3)",
                    p.PortalID, p.ModuleID, p.RoleID, rights);
            }
            return Convert.ToInt32(DataProvider.Instance().ExecuteScalar("SELECT PermissionID FROM " + RoleTable + key, p.PortalID, p.ModuleID, p.RoleID));
        }

        /// <summary>
        /// Stores the rights of p.UserID at p's level and returns the record's PermissionId, or 0 when
        /// nothing was stored (the user is not a user of the platform).
        /// </summary>
        public int InsertUpdateUserPremissions(Permissions p)
        {
            string rights = JsonConvert.SerializeObject(p);
            string key = " WHERE PortalID = @p0 AND ModuleID IS @p1 AND UserID = @p2";
            if (DataProvider.Instance().ExecuteNonQuery("UPDATE " + UserTable + " SET Rights = @p3" + key, p.PortalID, p.ModuleID, p.UserID, rights) == 0)
            {
                DataProvider.Instance().ExecuteNonQuery(
                    "INSERT INTO " + UserTable + " (PortalID, ModuleID, UserID, Rights) " +
                    "SELECT @p0, @p1, @p2, @p3 WHERE EXISTS (SELECT 1 FROM Users WHERE UserID = @p2)",
                    p.PortalID, p.ModuleID, p.UserID, rights);
            }
            object id = DataProvider.Instance().ExecuteScalar("SELECT PermissionID FROM " + UserTable + key, p.PortalID, p.ModuleID, p.UserID);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public void DeleteRoleShowCategoryPermission(int permissionId)
        {
            DeleteCategories(RoleCategoryTable, permissionId, false);
        }

        public void InsertRoleShowCategoryPermission(int permissionId, int categoryId)
        {
            InsertCategory(RoleCategoryTable, permissionId, false, categoryId);
        }

        public void DeleteRoleAddToCategoryPermission(int permissionId)
        {
            DeleteCategories(RoleCategoryTable, permissionId, true);
        }

        public void InsertRoleAddToCategoryPermission(int permissionId, int categoryId)
        {
            InsertCategory(RoleCategoryTable, permissionId, true, categoryId);
        }

        public void DeleteUserShowCategoryPermission(int permissionId)
        {
            DeleteCategories(UserCategoryTable, permissionId, false);
        }

        public void InsertUserShowCategoryPermission(int permissionId, int categoryId)
        {
            InsertCategory(UserCategoryTable, permissionId, false, categoryId);
        }

        public void DeleteUserAddToCategoryPermission(int permissionId)
        {
            DeleteCategories(UserCategoryTable, permissionId, true);
        }

        public void InsertUserAddToCategoryPermission(int permissionId, int categoryId)
        {
            InsertCategory(UserCategoryTable, permissionId, true, categoryId);
        }

        /// <summary>
        /// The rows of the role grid: the administrator role first, the portal's other roles by
        /// name, then the unregistered-users row (RoleID -1), each with its stored rights at the
        /// level (moduleId null = portal). A role with nothing stored has PermissionID DBNull and
        /// a new record's rights; the administrator role then has every flag set.
        /// </summary>
        /// <param name="customRoles">The portal's CustomRoles setting. The platform stand-in keeps no
        /// kinds of roles, so every role of the portal is listed either way.</param>
        public DataTable GetRolePermissionAndUnregistredsSettings(int portalId, int? moduleId, int administratorRoleId, bool customRoles)
        {
            DataTable stored = DataProvider.Instance().ExecuteTable(
                "SELECT r.RoleID, r.RoleName, p.PermissionID, p.Rights, CASE WHEN r.RoleID = @p2 THEN 0 ELSE 1 END AS RowGroup " +
                "FROM Roles r LEFT JOIN " + RoleTable + " p ON p.RoleID = r.RoleID AND p.PortalID = @p0 AND p.ModuleID IS @p1 " +
                "WHERE r.PortalID = @p0 " +
                "UNION ALL SELECT @p3, 'Unregistered Users', p.PermissionID, p.Rights, 2 " +
                "FROM (SELECT 1) LEFT JOIN " + RoleTable + " p ON p.RoleID = @p3 AND p.PortalID = @p0 AND p.ModuleID IS @p1 " +
                "ORDER BY RowGroup, RoleName",
                portalId, moduleId, administratorRoleId, UnregisteredUsersRoleId);

            DataTable table = NewGridTable();
            table.Columns.Add("RoleID", typeof(int));
            table.Columns.Add("RoleName", typeof(string));
            foreach (DataRow row in stored.Rows)
            {
                int roleId = Convert.ToInt32(row["RoleID"]);
                Permissions p = ReadRights(row);
                if (row["PermissionID"] == DBNull.Value && roleId == administratorRoleId)
                {
                    foreach (PropertyInfo flag in Flags)
                    {
                        flag.SetValue(p, true, null);
                    }
                }
                DataRow gridRow = AddGridRow(table, row, portalId, moduleId, p);
                gridRow["RoleID"] = roleId;
                gridRow["RoleName"] = row["RoleName"];
            }
            stored.Dispose();
            return table;
        }

        /// <summary>
        /// The rows of the user grid: every user with rights stored at the level (moduleId null =
        /// portal), by display name, each with its PermissionID (the grid's data key).
        /// </summary>
        public DataTable GetUserPermissions(int portalId, int? moduleId)
        {
            DataTable stored = DataProvider.Instance().ExecuteTable(
                "SELECT p.PermissionID, p.UserID, u.Username, u.DisplayName, p.Rights FROM " + UserTable + " p " +
                "JOIN Users u ON u.UserID = p.UserID WHERE p.PortalID = @p0 AND p.ModuleID IS @p1 ORDER BY u.DisplayName, u.Username",
                portalId, moduleId);

            DataTable table = NewGridTable();
            table.Columns.Add("UserID", typeof(int));
            table.Columns.Add("Username", typeof(string));
            table.Columns.Add("DisplayName", typeof(string));
            foreach (DataRow row in stored.Rows)
            {
                DataRow gridRow = AddGridRow(table, row, portalId, moduleId, ReadRights(row));
                gridRow["UserID"] = Convert.ToInt32(row["UserID"]);
                gridRow["Username"] = row["Username"];
                gridRow["DisplayName"] = row["DisplayName"];
            }
            stored.Dispose();
            return table;
        }

        private static void DeleteCategories(string table, int permissionId, bool addTo)
        {
            DataProvider.Instance().ExecuteNonQuery("DELETE FROM " + table + " WHERE PermissionID = @p0 AND AddTo = @p1", permissionId, addTo ? 1 : 0);
        }

        private static void InsertCategory(string table, int permissionId, bool addTo, int categoryId)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR IGNORE INTO " + table + " (PermissionID, AddTo, CategoryID) VALUES (@p0, @p1, @p2)",
                permissionId, addTo ? 1 : 0, categoryId);
        }

        private static Permissions ReadRights(DataRow row)
        {
            return row["Rights"] == DBNull.Value ? new Permissions() : JsonConvert.DeserializeObject<Permissions>((string)row["Rights"]);
        }

        /// <summary>
        /// The columns both grids share: PermissionID, PortalID, ModuleID, one column per flag and
        /// limit (named as the property), and the two hidden-field values the save reads back.
        /// </summary>
        private static DataTable NewGridTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PermissionID", typeof(int));
            table.Columns.Add("PortalID", typeof(int));
            table.Columns.Add("ModuleID", typeof(int));
            foreach (PropertyInfo flag in Flags)
            {
                table.Columns.Add(flag.Name, typeof(bool));
            }
            foreach (PropertyInfo limit in Limits)
            {
                table.Columns.Add(limit.Name, typeof(int));
            }
            // Comma-separated option keys, as hdnSelectedPrivileges carries them.
            table.Columns.Add("SelectedPrivileges", typeof(string));
            // A JSON object of every limit as a string, "-1" = no limit, as hdnSelectedLimits carries it.
            table.Columns.Add("SelectedLimits", typeof(string));
            return table;
        }

        private static DataRow AddGridRow(DataTable table, DataRow stored, int portalId, int? moduleId, Permissions p)
        {
            DataRow row = table.NewRow();
            row["PermissionID"] = stored["PermissionID"] == DBNull.Value ? (object)DBNull.Value : Convert.ToInt32(stored["PermissionID"]);
            row["PortalID"] = portalId;
            row["ModuleID"] = moduleId.HasValue ? (object)moduleId.Value : DBNull.Value;
            foreach (PropertyInfo flag in Flags)
            {
                row[flag.Name] = flag.GetValue(p, null);
            }
            var limits = new Dictionary<string, string>();
            foreach (PropertyInfo limit in Limits)
            {
                int? value = (int?)limit.GetValue(p, null);
                row[limit.Name] = value.HasValue ? (object)value.Value : DBNull.Value;
                limits[limit.Name] = (value ?? -1).ToString();
            }
            row["SelectedPrivileges"] = string.Join(",",
                PrivilegeKeys.Where(k => (bool)typeof(Permissions).GetProperty(k[1]).GetValue(p, null)).Select(k => k[0]));
            row["SelectedLimits"] = JsonConvert.SerializeObject(limits);
            table.Rows.Add(row);
            return row;
        }
    }
}
