/*
 * Exercises PermissionsController, PermissionsDB and DataAccess directly on a database made fresh
 * by TestDatabase.Create, without the running site. Each test begins with CreateData, so no test
 * sees another's rows. The tests check that role and user rights are stored apart per portal and
 * per module, and that saving again updates the same record. They also check that category links
 * stay with the record they were attached to, that the first-time flag holds until the
 * administrator's rights of that level are saved, and that deleting a user record reaches only
 * that record.
 */
using System;
using System.Data;
using System.Linq;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews;
using Xunit;

namespace LanraVexNews.Tests
{
    public class PermissionsTests
    {
        /// <summary>
        /// Role 0 is passed as the administrator role, role 1 gets the rights, user 3 is the one
        /// CreateData adds, and module 1 is the module level.
        /// </summary>
        private const int AdminRoleId = 0, RegisteredRoleId = 1, ReaderUserId = 3, ModuleId = 1;

        /// <summary>A fresh database with a plain user and two categories (the categories table belongs to the content part).</summary>
        private static void CreateData()
        {
            TestDatabase.Create();
            // @p0 takes ReaderUserId, so the inserted user's id matches the constant.
            DataProvider.Instance().ExecuteNonQuery(
                "CREATE TABLE IF NOT EXISTS LanraVexNews_Categories(CategoryID INTEGER PRIMARY KEY, PortalID INTEGER, ParentCategoryID INTEGER, CategoryName TEXT);" +
                "INSERT INTO LanraVexNews_Categories (CategoryID, PortalID, CategoryName) VALUES (4, 0, 'News'), (9, 0, 'Sports');" +
                "INSERT INTO Users (UserID, PortalID, Username, DisplayName) VALUES (@p0, 0, 'reader', 'Reader');", ReaderUserId);
        }

        /// <summary>
        /// A null moduleId reads the portal level. Single throws unless exactly one row has the
        /// role id.
        /// </summary>
        private static DataRow RoleRow(int? moduleId, int roleId)
        {
            return new PermissionsController().GetRolePermissionAndUnregistredsSettings(0, moduleId, AdminRoleId, false)
                .Rows.Cast<DataRow>().Single(r => (int)r["RoleID"] == roleId);
        }

        [Fact]
        public void RightsAreSavedAndReadBackPerRoleAndUserWithPortalAndModuleApart()
        {
            CreateData();
            var controller = new PermissionsController();

            // Role: portal and module records are separate; saving again updates the same record.
            var portalRole = new PermissionsController.Permissions { PortalID = 0, ModuleID = null, RoleID = RegisteredRoleId, ApproveArticles = true, SubTitle = true, ArticleLimit = 5 };
            // The returned id identifies the stored record. Saving the same role and level again
            // must return it, which shows an update rather than a new row.
            int rolePermissionId = controller.InsertUpdateRolesPermission(portalRole);
            portalRole.Tags = true;
            Assert.Equal(rolePermissionId, controller.InsertUpdateRolesPermission(portalRole));
            // The same role at module level gets a record of its own with a different id.
            int moduleRolePermissionId = controller.InsertUpdateRolesPermission(
                new PermissionsController.Permissions { PortalID = 0, ModuleID = ModuleId, RoleID = RegisteredRoleId, DocumentDownload = true });
            Assert.NotEqual(rolePermissionId, moduleRolePermissionId);
            // Show links to category 9 (Sports) and add links to category 4 (News), both on the
            // portal-level role record only.
            controller.InsertRoleShowCategoryPermission(rolePermissionId, 9);
            controller.InsertRoleAddToCategoryPermission(rolePermissionId, 4);

            DataTable roles = controller.GetRolePermissionAndUnregistredsSettings(0, null, AdminRoleId, false);
            // Administrator first, the other roles by name, the unregistered-users row last.
            Assert.Equal(new[] { AdminRoleId, RegisteredRoleId, 2, PermissionsController.UnregisteredUsersRoleId },
                roles.Rows.Cast<DataRow>().Select(r => (int)r["RoleID"]).ToArray());

            DataRow portalRow = RoleRow(null, RegisteredRoleId);
            Assert.Equal(rolePermissionId, (int)portalRow["PermissionID"]);
            Assert.True((bool)portalRow["ApproveArticles"]);
            Assert.False((bool)portalRow["DocumentDownload"]);
            // The saved flags come back as a comma-separated list; after SubTitle and Tags were
            // set it reads "Title,Tags".
            Assert.Equal("Title,Tags", (string)portalRow["SelectedPrivileges"]);
            // SelectedLimits is JSON text with the limits as strings. A limit never set reads
            // "-1".
            Assert.Contains("\"ArticleLimit\":\"5\"", (string)portalRow["SelectedLimits"]);
            Assert.Contains("\"TagLimit\":\"-1\"", (string)portalRow["SelectedLimits"]);
            DataRow moduleRow = RoleRow(ModuleId, RegisteredRoleId);
            Assert.Equal(moduleRolePermissionId, (int)moduleRow["PermissionID"]);
            // The module-level record does not take the portal record's ApproveArticles.
            Assert.False((bool)moduleRow["ApproveArticles"]);
            Assert.True((bool)moduleRow["DocumentDownload"]);

            DataRow show = DataAccess.GetRolePremissionsShowCategoryWithNames(rolePermissionId).Tables[0].Rows.Cast<DataRow>().Single();
            // Positional columns: item 1 is the category id and item 2 its name.
            Assert.Equal(9, Convert.ToInt32(show.ItemArray[1]));
            Assert.Equal("Sports", show.ItemArray[2]);
            DataRow addTo = DataAccess.GetRolePremissionsAddToCategoryWithNames(rolePermissionId).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("News", addTo.ItemArray[2]);
            // The module-level record has no category links, since they were all added to the
            // portal record.
            Assert.Empty(DataAccess.GetRolePremissionsShowCategoryWithNames(moduleRolePermissionId).Tables[0].Rows);

            // User: likewise, and an unknown user is not stored (0).
            int userPermissionId = controller.InsertUpdateUserPremissions(
                new PermissionsController.Permissions { PortalID = 0, ModuleID = null, UserID = ReaderUserId, ShowAllCategories = false, ViewPaidContent = true });
            int moduleUserPermissionId = controller.InsertUpdateUserPremissions(
                new PermissionsController.Permissions { PortalID = 0, ModuleID = ModuleId, UserID = ReaderUserId, ShowAllCategories = true });
            Assert.True(userPermissionId > 0 && moduleUserPermissionId > 0 && userPermissionId != moduleUserPermissionId);
            // User 99 is not in Users, so nothing is stored and 0 comes back.
            Assert.Equal(0, controller.InsertUpdateUserPremissions(new PermissionsController.Permissions { PortalID = 0, UserID = 99 }));
            controller.InsertUserShowCategoryPermission(userPermissionId, 4);

            // Single: the portal level holds only the one user record; the module-level one does
            // not appear here.
            DataRow userRow = controller.GetUserPermissions(0, null).Rows.Cast<DataRow>().Single();
            Assert.Equal(userPermissionId, (int)userRow["PermissionID"]);
            Assert.Equal("reader", userRow["Username"]);
            Assert.True((bool)userRow["ViewPaidContent"]);
            Assert.False((bool)userRow["ShowAllCategories"]);
            DataRow moduleUserRow = controller.GetUserPermissions(0, ModuleId).Rows.Cast<DataRow>().Single();
            Assert.False((bool)moduleUserRow["ViewPaidContent"]);
            Assert.True((bool)moduleUserRow["ShowAllCategories"]);
            DataRow userShow = DataAccess.GetUserPremissionsShowCategoryWithNames(userPermissionId).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(4, Convert.ToInt32(userShow["CategoryID"]));
            Assert.Equal("News", userShow["CategoryName"]);
        }

        [Fact]
        public void FirstTimeLoadLastsUntilTheAdministratorRightsOfThatLevelAreSaved()
        {
            CreateData();
            // With no administrator record yet, the load counts as the first. The admin row then
            // shows ApproveArticles true with no PermissionID, a row not read from any stored
            // record.
            Assert.True(PermissionsDB.FirstTimePermissionsLoad(0, null, AdminRoleId));
            Assert.True((bool)RoleRow(null, AdminRoleId)["ApproveArticles"]);
            Assert.True(RoleRow(null, AdminRoleId)["PermissionID"] is DBNull);

            new PermissionsController().InsertUpdateRolesPermission(
                new PermissionsController.Permissions { PortalID = 0, ModuleID = null, RoleID = AdminRoleId, AddArticleToAll = true, ShowAllCategories = true });

            // Saving the administrator's portal rights ends the first load for the portal level
            // only; the module level still reports it.
            Assert.False(PermissionsDB.FirstTimePermissionsLoad(0, null, AdminRoleId));
            Assert.True(PermissionsDB.FirstTimePermissionsLoad(0, ModuleId, AdminRoleId));
            // The admin row now comes from the saved record, which left ApproveArticles unset.
            Assert.False((bool)RoleRow(null, AdminRoleId)["ApproveArticles"]);
        }

        [Fact]
        public void DeletingAUserRowRemovesItsRightsAndCategoriesOnly()
        {
            CreateData();
            var controller = new PermissionsController();
            int portalPermissionId = controller.InsertUpdateUserPremissions(new PermissionsController.Permissions { PortalID = 0, UserID = ReaderUserId });
            int modulePermissionId = controller.InsertUpdateUserPremissions(new PermissionsController.Permissions { PortalID = 0, ModuleID = ModuleId, UserID = ReaderUserId });
            controller.InsertUserAddToCategoryPermission(portalPermissionId, 9);

            // Deletes by the portal-level id only. Its category link goes with it, and the
            // module-level record stays.
            DataAccess.DeleteUserPremissionsByPremissionID(portalPermissionId);

            Assert.Empty(controller.GetUserPermissions(0, null).Rows);
            Assert.Empty(DataAccess.GetUserPremissionsAddToCategoryWithNames(portalPermissionId).Tables[0].Rows);
            Assert.Equal(modulePermissionId, (int)controller.GetUserPermissions(0, ModuleId).Rows[0]["PermissionID"]);
        }
    }
}
