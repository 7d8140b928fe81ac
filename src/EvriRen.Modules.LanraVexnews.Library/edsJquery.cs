using System.Web.UI;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Loads the module's copy of jQuery.
    /// </summary>
    public static class edsJquery
    {
        /// <summary>
        /// Registers jQuery and jQuery UI from the module's Library/js folder. Call it before
        /// registering any jQuery plugin: scripts are written in the order they are registered.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="controlPath">The calling control's folder; the module root is taken from it.</param>
        /// <param name="extra">Not used (callers pass "").</param>
        public static void loadEdsJquery(Page page, string controlPath, string extra)
        {
            string root = AdminModuleBase.ModuleRootOf(controlPath);
            var resources = new ResourceManager(page);
            resources.RegisterScript(root + "Library/js/jquery.min.js");
            resources.RegisterScript(root + "Library/js/jquery-ui.min.js");
        }
    }
}
