using System;
using DotNetNuke.Entities.Modules;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Base of the module's administration controls.
    /// </summary>
    public class AdminModuleBase : PortalModuleBase
    {
        private const string AdministrationFolder = "Administration";

        /// <summary>
        /// The module's root folder, app-absolute like ControlPath and ending in "/", e.g.
        /// "/DesktopModules/LanraVexNews/". The administration controls sit in its
        /// "Administration/" folder.
        /// </summary>
        protected string _ControlPath
        {
            get { return ModuleRootOf(this.ControlPath); }
        }

        /// <summary>
        /// Sends the browser to <paramref name="url"/> and ends the request without aborting the
        /// thread: no ThreadAbortException reaches the caller's catch, and the caller goes on.
        /// </summary>
        protected void Redirect(string url)
        {
            this.Response.Redirect(url, false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// The module root of a control folder: the folder itself, less a last "Administration"
        /// segment, ending in "/".
        /// </summary>
        internal static string ModuleRootOf(string controlPath)
        {
            string path = (controlPath ?? string.Empty).TrimEnd('/');
            int slash = path.LastIndexOf('/');
            if (slash >= 0 && string.Equals(path.Substring(slash + 1), AdministrationFolder, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(0, slash);
            }
            return path + "/";
        }
    }
}
