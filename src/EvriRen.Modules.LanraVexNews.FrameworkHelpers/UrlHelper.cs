using System.Text.RegularExpressions;
using System.Web;

namespace EvriRen.Modules.LanraVexNews.FrameworkHelpers
{
    /// <summary>
    /// Addresses of the site's files.
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// The absolute address (scheme, host, port of the request) of a file given by an
        /// app-relative ("~/...") or rooted path; doubled slashes in the path are collapsed.
        /// </summary>
        public static string GetResourceAbsoluteUrl(HttpContext context, string path)
        {
            string rooted = path.StartsWith("~") ? VirtualPathUtility.ToAbsolute(path) : path;
            rooted = Regex.Replace(rooted, "/{2,}", "/");
            if (!rooted.StartsWith("/"))
            {
                rooted = "/" + rooted;
            }
            return context.Request.Url.GetLeftPart(System.UriPartial.Authority) + rooted;
        }
    }
}
