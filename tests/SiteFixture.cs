/*
 * Starts the site once by running start.sh from the repository root, passing a free port and a new
 * site directory in the environment. It waits until Default.aspx answers, then stops the site and
 * deletes that directory on dispose. The "site" collection definition makes xUnit share this one
 * fixture across the classes marked with it. Browser plays the client side: Fields gathers the
 * form as a browser would send it, PostBack applies changes and posts, and Read stores the
 * response so the next call parses the new page. Every parse is a regular expression over Html,
 * and each Browser keeps its own cookies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using DotNetNuke.Data;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>The site, started once for the test run as the README starts it, on a free loopback port with a fresh App_Data.</summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// A unique temporary directory per fixture, passed to start.sh as SITE_DIR and deleted on
        /// dispose.
        /// </summary>
        private readonly string siteDir = Path.Combine(Path.GetTempPath(), "lvn-site-" + Guid.NewGuid().ToString("N"));
        public readonly string BaseUrl;

        public SiteFixture()
        {
            // Binding port 0 lets the system choose a free port; the listener is stopped so the
            // site can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Run("", port);
            // Up to 120 tries, one second apart. Any status but 502 ends the wait, and a refused
            // connection surfaces from .Result as AggregateException and is retried. After the
            // last try the constructor returns without error.
            for (int i = 0; i < 120; i++)
            {
                try { using (var client = new HttpClient()) { if (client.GetAsync(BaseUrl + "Default.aspx").Result.StatusCode != HttpStatusCode.BadGateway) break; } }
                catch (AggregateException) { }
                Thread.Sleep(1000);
            }
        }

        private void Run(string argument, int port)
        {
            var start = new ProcessStartInfo("bash", "start.sh " + argument)
            {
                WorkingDirectory = TestDatabase.RepositoryRoot,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["SITE_DIR"] = siteDir;
            using (Process process = Process.Start(start))
            {
                // Output from both streams goes into the exception message when the script exits
                // nonzero.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException("start.sh failed: " + output);
            }
        }

        /// <summary>Points the data layer at the site's database, for asserts on what it holds.</summary>
        public DataProvider Database
        {
            get
            {
                // DataProvider's connection string is static, so every access repoints the shared
                // data layer at this site's file. Later DataProvider.Instance calls use it too.
                DataProvider.ConnectionString = "Data Source=" + Path.Combine(siteDir, "App_Data", "site.db") + ";Version=3";
                return DataProvider.Instance();
            }
        }

        public string SiteDir { get { return siteDir; } }

        public void Dispose()
        {
            // The stop run passes port 0.
            Run("stop", 0);
            Directory.Delete(siteDir, true);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>A browser on the site: keeps cookies, follows nothing by itself, posts forms back as a browser does.</summary>
    public class Browser
    {
        private readonly HttpClient client;
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public Browser(SiteFixture site)
        {
            // Redirects are returned as responses instead of followed. The cookie container keeps
            // this browser's session across its requests.
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };
        }

        public Browser Get(string pathAndQuery)
        {
            return Read(client.GetAsync(pathAndQuery).Result);
        }

        /// <summary>The form's fields as the browser would send them: hidden and text boxes, checked boxes, selected options.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input without a type counts as text.
                string tag = input.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                // Disabled inputs and buttons are never sent, as in a browser.
                if (name == null || tag.Contains("disabled=") || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked=")) continue;
                // A checkbox without a value sends "on". Radio items share a name, so only the
                // checked one's value is kept.
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(select.Groups[1].Value, "name");
                if (name == null || select.Groups[1].Value.Contains("disabled=")) continue;
                MatchCollection options = Regex.Matches(select.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
                // A select sends its selected option, or the first option when none is marked.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected=")) ?? options.Cast<Match>().FirstOrDefault();
                if (chosen != null) fields[name] = Attr(chosen.Value, "value") ?? "";
            }
            foreach (Match area in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(area.Groups[1].Value, "name");
                // The text is decoded, and its leading newlines are dropped before it is sent.
                if (name != null) fields[name] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return fields;
        }

        /// <summary>Posts the page back: eventTarget is a control's UniqueID (a link or an auto-postback list), or a button's name.</summary>
        public Browser PostBack(string eventTarget, IDictionary<string, string> changes = null, bool isButton = false)
        {
            Dictionary<string, string> fields = Fields();
            // A null value removes the field, which is how tests untick a box.
            if (changes != null) foreach (var change in changes) { if (change.Value == null) fields.Remove(change.Key); else fields[change.Key] = change.Value; }
            // For a button, its name is posted with a dummy value and __EVENTTARGET is left empty;
            // otherwise the target names the control that raised the postback.
            if (isButton) { fields[eventTarget] = "x"; fields["__EVENTTARGET"] = ""; }
            else fields["__EVENTTARGET"] = eventTarget;
            fields["__EVENTARGUMENT"] = "";
            // The form's action, decoded; "Default.aspx" if the page has no form action.
            string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? "Default.aspx");
            // Encoded by hand: FormUrlEncodedContent refuses a value longer than 65519 characters on Mono (a large __VIEWSTATE).
            string body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
            // Leading dots and slashes are trimmed so the action resolves against the base
            // address.
            return Read(client.PostAsync(action.TrimStart('.', '/'), new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result);
        }

        /// <summary>The name attribute of the control whose id ends with the given id.</summary>
        public string NameOf(string id)
        {
            Match m = Regex.Match(Html, "<(?:input|select|textarea|a)\\b[^>]*\\bid=\"[^\"]*" + id + "\"[^>]*>", RegexOptions.IgnoreCase);
            // Falls back to the target inside a link's __doPostBack call, whose quotes are encoded
            // as &#39;. Gives "" if neither the name nor such a call is found.
            return Attr(m.Value, "name") ?? Regex.Match(m.Value, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
        }

        private Browser Read(HttpResponseMessage response)
        {
            Response = response;
            // Overwrites the previous page, so one Browser object moves through the pages in
            // place.
            Html = response.Content.ReadAsStringAsync().Result;
            return this;
        }

        private static string Attr(string tag, string name)
        {
            // Takes the first matching attribute and decodes its HTML entities; null when it is
            // absent.
            Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
