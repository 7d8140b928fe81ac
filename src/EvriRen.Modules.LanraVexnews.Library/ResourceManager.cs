using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Registers the module's scripts and style sheets on a page.
    /// </summary>
    public class ResourceManager
    {
        private const string DefaultModuleRoot = "~/DesktopModules/LanraVexNews/";

        private readonly Page page;

        public ResourceManager(Page page)
        {
            this.page = page;
        }

        /// <summary>Adds a &lt;link rel="stylesheet"&gt; for the file to the page head.</summary>
        public void RegisterStyleSheet(string path)
        {
            var link = new HtmlLink { Href = this.page.ResolveUrl(path) };
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            this.page.Header.Controls.Add(link);
        }

        /// <summary>Adds a &lt;script src&gt; for the file, once, in the order of registration.</summary>
        public void RegisterScript(string path)
        {
            string url = this.page.ResolveUrl(path);
            this.page.ClientScript.RegisterClientScriptInclude(typeof(ResourceManager), url, url);
        }

        /// <summary>
        /// The jQuery UI date picker's style sheet and, when the module ships one, its texts for
        /// the culture (the date picker itself is part of jQuery UI, loaded by edsJquery).
        /// </summary>
        public void LoadDatePicker(string controlPath, string cultureName)
        {
            string root = AdminModuleBase.ModuleRootOf(controlPath);
            this.RegisterStyleSheet(root + "Library/plugins/jquery.ui/jquery-ui.min.css");
            if (!string.IsNullOrEmpty(cultureName))
            {
                this.RegisterIfShipped(root + "Library/plugins/jquery.ui/i18n/datepicker-" + cultureName + ".js");
            }
        }

        /// <summary>
        /// The Bootstrap date and time picker with the moment.js library it needs; for a
        /// non-English portal also moment.js's texts for the culture, when the module ships them.
        /// </summary>
        public void LoadBootstrapDateTimePicker(string cultureName, bool nonEnglish)
        {
            const string folder = DefaultModuleRoot + "Library/plugins/bootstrap-datetimepicker/";
            this.RegisterScript(folder + "moment.min.js");
            if (nonEnglish && !string.IsNullOrEmpty(cultureName))
            {
                this.RegisterIfShipped(folder + "locale/" + cultureName.ToLowerInvariant() + ".js");
            }
            this.RegisterScript(folder + "bootstrap-datetimepicker.min.js");
            this.RegisterStyleSheet(folder + "bootstrap-datetimepicker.min.css");
        }

        private void RegisterIfShipped(string path)
        {
            if (File.Exists(this.page.Server.MapPath(path)))
            {
                this.RegisterScript(path);
            }
        }
    }
}
