using System.Collections.Generic;
using System.Linq;
using DotNetNuke.Common;

namespace EvriRen.Modules.LanraVexNews.LinkManager
{
    /// <summary>
    /// Addresses of the module's administration controls.
    /// </summary>
    public static class UrlResolve
    {
        /// <summary>Control key of the module's activation page.</summary>
        private const string ActivateControlKey = "Activate";

        /// <summary>Query part that makes the platform show a control without the site's skin.</summary>
        private const string NoSkinQueryPart = "popUp=true";

        /// <summary>The address of one of the module's controls on the page.</summary>
        public static string GetUrl(int tabId, int moduleId, string controlKey, bool useAdminNoSkinUrl)
        {
            return GetUrl(tabId, moduleId, controlKey, useAdminNoSkinUrl, null);
        }

        /// <summary>
        /// The address of one of the module's controls on the page, with further "name=value"
        /// query parts (empty ones are left out).
        /// </summary>
        public static string GetUrl(int tabId, int moduleId, string controlKey, bool useAdminNoSkinUrl, List<string> queryParts)
        {
            var parts = new List<string> { "mid=" + moduleId };
            if (useAdminNoSkinUrl)
            {
                parts.Add(NoSkinQueryPart);
            }
            if (queryParts != null)
            {
                parts.AddRange(queryParts.Where(p => !string.IsNullOrEmpty(p)));
            }
            return Globals.NavigateURL(tabId, controlKey, parts.ToArray());
        }

        /// <summary>The address of the module's activation page.</summary>
        public static string GetActivateUrl(int tabId, int moduleId, bool useAdminNoSkinUrl, List<string> queryParts)
        {
            return GetUrl(tabId, moduleId, ActivateControlKey, useAdminNoSkinUrl, queryParts);
        }
    }
}
