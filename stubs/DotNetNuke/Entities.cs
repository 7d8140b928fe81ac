// Stand-in for the DotNetNuke platform (not the real DotNetNuke): portals, pages, module
// instances and users, read from the stand-in's tables (Schema.sql), and the module base class.
using System;
using System.Data;
using System.Linq;
using System.Web;
using DotNetNuke.Data;

namespace DotNetNuke.Entities.Tabs
{
    public class TabInfo
    {
        public int TabID { get; set; }
        public int PortalID { get; set; }
        public string TabName { get; set; }
    }

    public class TabController
    {
        /// <summary>
        /// The ignoreCache argument is not used: each call reads the Tabs table, whereas DotNetNuke
        /// serves tabs from its cache unless ignoreCache is true.
        /// </summary>
        public TabInfo GetTab(int tabId, int portalId, bool ignoreCache)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT TabID, PortalID, TabName FROM Tabs WHERE TabID = @p0 AND PortalID = @p1", tabId, portalId);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new TabInfo { TabID = Convert.ToInt32(row["TabID"]), PortalID = Convert.ToInt32(row["PortalID"]), TabName = (string)row["TabName"] };
        }
    }
}

namespace DotNetNuke.Entities.Portals
{
    using DotNetNuke.Entities.Tabs;

    public class PortalSettings
    {
        private const string ContextKey = "PortalSettings";

        public PortalSettings(int tabId, int portalId)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT p.PortalName, p.AdministratorRoleID, p.DefaultLanguage, p.TimeZoneId, r.RoleName FROM Portals p " +
                "LEFT JOIN Roles r ON r.RoleID = p.AdministratorRoleID WHERE p.PortalID = @p0", portalId);
            if (table.Rows.Count == 0) throw new ArgumentException("No portal " + portalId);
            DataRow row = table.Rows[0];
            PortalId = portalId;
            PortalName = (string)row["PortalName"];
            AdministratorRoleId = Convert.ToInt32(row["AdministratorRoleID"]);
            AdministratorRoleName = row["RoleName"] as string;
            DefaultLanguage = (string)row["DefaultLanguage"];
            TimeZone = TimeZoneInfo.FindSystemTimeZoneById((string)row["TimeZoneId"]);
            ActiveTab = new TabController().GetTab(tabId, portalId, false);
        }

        /// <summary>The portal of the current request, set by the host page.</summary>
        public static PortalSettings Current
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items[ContextKey] as PortalSettings; }
            set { HttpContext.Current.Items[ContextKey] = value; }
        }

        public int PortalId { get; private set; }
        public string PortalName { get; private set; }
        public int AdministratorRoleId { get; private set; }
        public string AdministratorRoleName { get; private set; }
        public string DefaultLanguage { get; private set; }
        public TimeZoneInfo TimeZone { get; private set; }
        public TabInfo ActiveTab { get; private set; }
    }
}

namespace DotNetNuke.Entities.Users
{
    public class UserInfo
    {
        private const string ContextKey = "UserInfo";

        public UserInfo()
        {
            UserID = -1;
            Roles = new string[0];
        }

        public int UserID { get; set; }
        public int PortalID { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public bool IsSuperUser { get; set; }
        public string[] Roles { get; set; }

        /// <summary>
        /// Only a superuser or a role listed in Roles matches in this stub; DotNetNuke's UserInfo
        /// also returns true for its "All Users" role for every user.
        /// </summary>
        public bool IsInRole(string roleName)
        {
            return IsSuperUser || Roles.Contains(roleName, StringComparer.OrdinalIgnoreCase);
        }

        internal static UserInfo Current
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items[ContextKey] as UserInfo; }
            set { HttpContext.Current.Items[ContextKey] = value; }
        }
    }

    public class UserController
    {
        /// <summary>The signed-in user of the current request (an anonymous user when none).</summary>
        public static UserInfo GetCurrentUserInfo()
        {
            return UserInfo.Current ?? new UserInfo();
        }

        /// <summary>Signs the user in for the current request.</summary>
        public static void SetCurrentUser(UserInfo user)
        {
            UserInfo.Current = user;
        }

        public static UserInfo GetUserById(int portalId, int userId)
        {
            return Find("u.UserID = @p1", portalId, userId);
        }

        public static UserInfo GetUserByName(int portalId, string userName)
        {
            return Find("u.Username = @p1 COLLATE NOCASE", portalId, userName);
        }

        private static UserInfo Find(string condition, int portalId, object key)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT u.UserID, u.Username, u.DisplayName, u.IsSuperUser FROM Users u " +
                "WHERE (u.PortalID = @p0 OR u.IsSuperUser = 1) AND " + condition, portalId, key);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            var user = new UserInfo
            {
                UserID = Convert.ToInt32(row["UserID"]),
                PortalID = portalId,
                Username = (string)row["Username"],
                DisplayName = (string)row["DisplayName"],
                IsSuperUser = Convert.ToBoolean(row["IsSuperUser"])
            };
            user.Roles = DataProvider.Instance().ExecuteTable(
                "SELECT r.RoleName FROM UserRoles ur JOIN Roles r ON r.RoleID = ur.RoleID WHERE ur.UserID = @p0 AND r.PortalID = @p1",
                user.UserID, portalId).Rows.Cast<DataRow>().Select(r => (string)r["RoleName"]).ToArray();
            return user;
        }
    }
}

namespace DotNetNuke.Entities.Modules
{
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Entities.Users;

    public class ModuleInfo
    {
        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public int PortalID { get; set; }
        public string ModuleTitle { get; set; }
    }

    public class ModuleController
    {
        /// <summary>
        /// The ignoreCache argument is not used, so each call queries the Modules table; DotNetNuke
        /// answers from its cache unless ignoreCache is true.
        /// </summary>
        public ModuleInfo GetModule(int moduleId, int tabId, bool ignoreCache)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT ModuleID, TabID, PortalID, ModuleTitle FROM Modules WHERE ModuleID = @p0 AND TabID = @p1", moduleId, tabId);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new ModuleInfo
            {
                ModuleID = Convert.ToInt32(row["ModuleID"]),
                TabID = Convert.ToInt32(row["TabID"]),
                PortalID = Convert.ToInt32(row["PortalID"]),
                ModuleTitle = (string)row["ModuleTitle"]
            };
        }
    }

    /// <summary>Base of a module's controls: the context the host page hands in.</summary>
    public class PortalModuleBase : System.Web.UI.UserControl
    {
        public ModuleInfo ModuleConfiguration { get; set; }

        public int ModuleId { get { return ModuleConfiguration.ModuleID; } }
        public int TabId { get { return ModuleConfiguration.TabID; } }
        public int PortalId { get { return ModuleConfiguration.PortalID; } }
        public PortalSettings PortalSettings { get { return PortalSettings.Current; } }
        public UserInfo UserInfo { get { return UserController.GetCurrentUserInfo(); } }
        public int UserId { get { return UserInfo.UserID; } }

        /// <summary>App-relative folder of the control, ending in "/".</summary>
        public string ControlPath { get { return TemplateSourceDirectory.TrimEnd('/') + "/"; } }

        /// <summary>The control's resource file, without ".resx".</summary>
        public string LocalResourceFile
        {
            get { return ControlPath + "App_LocalResources/" + System.IO.Path.GetFileName(AppRelativeVirtualPath); }
        }

        /// <summary>
        /// In this stub, editing rights come only from superuser status or the portal's
        /// administrator role, unlike DotNetNuke, which decides them from the module's edit
        /// permissions.
        /// </summary>
        public bool IsEditable
        {
            get { return UserInfo.IsSuperUser || UserInfo.IsInRole(PortalSettings.AdministratorRoleName); }
        }
    }
}
