// Stand-in for the DotNetNuke platform (not the real DotNetNuke): localization from the .resx
// files, URL building, host settings and the scheduler's store.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using DotNetNuke.Data;
using DotNetNuke.Entities.Tabs;

namespace DotNetNuke.Services.Localization
{
    public class Localization
    {
        private static readonly ConcurrentDictionary<string, Dictionary<string, string>> files =
            new ConcurrentDictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The text of a key in a resource file (app-relative path without ".resx"); a key without
        /// a dot is read as "key.Text". Null when the file or the key is missing.
        /// </summary>
        public static string GetString(string key, string resourceFile)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(resourceFile)) return null;
            string path = resourceFile.EndsWith(".resx", StringComparison.OrdinalIgnoreCase) ? resourceFile : resourceFile + ".resx";
            Dictionary<string, string> texts = files.GetOrAdd(HostingEnvironment.MapPath(path) ?? path, Read);
            string text;
            if (texts.TryGetValue(key, out text) || (!key.Contains(".") && texts.TryGetValue(key + ".Text", out text)))
            {
                return text;
            }
            return null;
        }

        private static Dictionary<string, string> Read(string physicalPath)
        {
            if (!System.IO.File.Exists(physicalPath)) return new Dictionary<string, string>();
            return XDocument.Load(physicalPath).Root.Elements("data")
                .GroupBy(e => (string)e.Attribute("name"))
                .ToDictionary(g => g.Key, g => (string)g.First().Element("value") ?? "");
        }

        /// <summary>Languages switched on for the portal; the stand-in runs in its default language only.</summary>
        public static int ActiveLanguagesByPortalID(int portalId)
        {
            return 1;
        }
    }
}

namespace DotNetNuke.Entities.Host
{
    public class Host
    {
        public static bool UseFriendlyUrls
        {
            get { return string.Equals(System.Configuration.ConfigurationManager.AppSettings["UseFriendlyUrls"], "true", StringComparison.OrdinalIgnoreCase); }
        }
    }
}

namespace DotNetNuke.Services.Url.FriendlyUrl
{
    public class FriendlyUrlProvider
    {
        private static readonly FriendlyUrlProvider instance = new FriendlyUrlProvider();

        public static FriendlyUrlProvider Instance() { return instance; }

        /// <summary>"~/Default.aspx?tabid=5&amp;x=y" becomes "/Home/tabid/5/x/y/Default.aspx".</summary>
        public string FriendlyUrl(TabInfo tab, string path)
        {
            int queryStart = path.IndexOf('?');
            string query = queryStart < 0 ? "" : path.Substring(queryStart + 1);
            string segments = string.Join("/", query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Contains("=") ? p.Replace('=', '/') : p));
            return VirtualPathUtility.ToAbsolute("~/") + HttpUtility.UrlPathEncode(tab.TabName) + "/" + (segments.Length > 0 ? segments + "/" : "") + "Default.aspx";
        }
    }
}

namespace DotNetNuke.Common
{
    public class Globals
    {
        /// <summary>Puts "http://" in front of an address that has no scheme.</summary>
        public static string AddHTTP(string url)
        {
            if (string.IsNullOrEmpty(url) || url.Contains("://") || url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase)) return url;
            return "http://" + url;
        }

        /// <summary>The address of a page, with a control key and "name=value" parts.</summary>
        public static string NavigateURL(int tabId, string controlKey, params string[] additionalParameters)
        {
            var parts = new List<string> { "tabid=" + tabId };
            if (!string.IsNullOrEmpty(controlKey)) parts.Add("ctl=" + controlKey);
            if (additionalParameters != null) parts.AddRange(additionalParameters.Where(p => !string.IsNullOrEmpty(p)));
            return VirtualPathUtility.ToAbsolute("~/Default.aspx") + "?" + string.Join("&", parts);
        }
    }
}

namespace DotNetNuke.Services.Scheduling
{
    public class ScheduleItem
    {
        public string TypeFullName { get; set; }
        public string FriendlyName { get; set; }
        public int TimeLapse { get; set; }
        public string TimeLapseMeasurement { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>Stores scheduled tasks; the stand-in runs none of them.</summary>
    public class SchedulingProvider
    {
        private static readonly SchedulingProvider instance = new SchedulingProvider();

        public static SchedulingProvider Instance() { return instance; }

        public int AddSchedule(ScheduleItem item)
        {
            return Convert.ToInt32(DataProvider.Instance().ExecuteScalar(
                "INSERT INTO Schedule (TypeFullName, FriendlyName, TimeLapse, TimeLapseMeasurement, Enabled) VALUES (@p0, @p1, @p2, @p3, @p4); SELECT last_insert_rowid();",
                item.TypeFullName, item.FriendlyName, item.TimeLapse, item.TimeLapseMeasurement, item.Enabled));
        }
    }
}
