using System.Text;
using System.Web;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using EvriRen.Modules.LanraVexNews.DesktopModules;
using EvriRen.Modules.LanraVexNews.LinkManager;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// The button bar at the top of the module's administration pages.
    /// </summary>
    public static class AdminTopButtons
    {
        /// <summary>Control key of the module's settings page.</summary>
        private const string ModuleSettingsControlKey = "EditSettings";

        /// <summary>
        /// HTML of the bar: a link back to the module's page, and for administrators links to
        /// the module settings and the general settings.
        /// </summary>
        /// <param name="portalSettings">The current portal.</param>
        /// <param name="moduleId">The module instance.</param>
        /// <param name="tabId">The module's page.</param>
        /// <param name="user">The current user.</param>
        /// <param name="showBack">Show the link back to the page.</param>
        /// <param name="showModuleSettings">Show the module settings link.</param>
        /// <param name="showGeneralSettings">Show the general settings link.</param>
        /// <param name="pendingMessage">"name=value" query part carried by the back link (as the close link does), or null.</param>
        /// <param name="controlPath">The module root (not used).</param>
        /// <param name="useAdminNoSkinUrl">Settings links open without the site's skin.</param>
        /// <param name="extraHtml">HTML appended inside the bar.</param>
        public static string GenerateHTML(PortalSettings portalSettings, int moduleId, int tabId, UserInfo user,
            bool showBack, bool showModuleSettings, bool showGeneralSettings, string pendingMessage,
            string controlPath, bool useAdminNoSkinUrl, string extraHtml)
        {
            var html = new StringBuilder("<div class=\"lvnAdminTopButtons\">");
            if (showBack)
            {
                AppendLink(html, Globals.NavigateURL(tabId, string.Empty, pendingMessage), "AdminTopButtons_Back");
            }
            bool isAdministrator = user != null && (user.IsSuperUser || user.IsInRole(portalSettings.AdministratorRoleName));
            if (isAdministrator && showModuleSettings)
            {
                AppendLink(html, UrlResolve.GetUrl(tabId, moduleId, ModuleSettingsControlKey, useAdminNoSkinUrl), "AdminTopButtons_ModuleSettings");
            }
            if (isAdministrator && showGeneralSettings)
            {
                AppendLink(html, UrlResolve.GetUrl(tabId, moduleId, WebEdit.UseGeneralSettingsAll, useAdminNoSkinUrl), "AdminTopButtons_GeneralSettings");
            }
            html.Append(extraHtml);
            html.Append("</div>");
            return html.ToString();
        }

        private static void AppendLink(StringBuilder html, string url, string textKey)
        {
            html.Append("<a class=\"lvnAdminTopButton\" href=\"").Append(HttpUtility.HtmlAttributeEncode(url)).Append("\">")
                .Append(HttpUtility.HtmlEncode(SharedResources.Text(textKey))).Append("</a>");
        }
    }
}
