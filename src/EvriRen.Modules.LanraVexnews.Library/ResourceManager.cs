using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Registers the module's scripts and style sheets on a page, each once, scripts in the
    /// order they are registered.
    /// </summary>
    public class ResourceManager
    {
        private const string StyleSheetsKey = "LanraVexNews.ResourceManager.StyleSheets";
        private const string DefaultModuleRoot = "~/DesktopModules/LanraVexNews/";

        private readonly Page page;

        public ResourceManager(Page page)
        {
            this.page = page;
        }

        /// <summary>Adds a &lt;link rel="stylesheet"&gt; for the file to the page head.</summary>
        public void RegisterStyleSheet(string path)
        {
            string url = this.page.ResolveUrl(path);
            var registered = this.page.Items[StyleSheetsKey] as HashSet<string>;
            if (registered == null)
            {
                registered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                this.page.Items[StyleSheetsKey] = registered;
            }
            if (!registered.Add(url))
            {
                return;
            }
            if (this.page.Header != null)
            {
                var link = new HtmlLink { Href = url };
                link.Attributes["rel"] = "stylesheet";
                link.Attributes["type"] = "text/css";
                this.page.Header.Controls.Add(link);
            }
            else
            {
                // A page without a server-side head gets the link at the top of its form.
                this.page.ClientScript.RegisterClientScriptBlock(typeof(ResourceManager), "css:" + url,
                    "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" />", false);
            }
        }

        /// <summary>
        /// Adds a &lt;script src&gt; for the file; a ".css" file is registered as a style sheet.
        /// </summary>
        public void RegisterScript(string path)
        {
            if (path.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
            {
                this.RegisterStyleSheet(path);
                return;
            }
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
