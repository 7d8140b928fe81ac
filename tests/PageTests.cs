/*
 * Loads the settings page on the shared site, then fetches the module's stylesheet that the page
 * links to. It checks for a 200 response, the settings mode list, two CSS rules, and an empty log
 * table.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>
    /// Joins the "site" collection, so it shares the running site with the other page tests and
    /// does not run in parallel with them.
    /// </summary>
    [Collection("site")]
    public class PageTests
    {
        private readonly SiteFixture site;

        public PageTests(SiteFixture site)
        {
            this.site = site;
        }

        private void AssertNothingLogged()
        {
            // Expects no log rows at all, unlike the sources and filters tests, which compare
            // against a count taken when each test starts.
            Assert.Equal(0L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_Log")));
        }

        [Fact]
        public void OpenTheSettingsPage()
        {
            var browser = new Browser(site).Get("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
            Assert.Contains("id=\"EditSettings_rblSettingsMode\"", browser.Html);
            // The module's stylesheet closes the collapsed sections and hides the lists' "no source" item.
            string sheet = Regex.Match(browser.Html, "href=\"/([^\"]*LanraVexNewsStandards\\.css)\"").Groups[1].Value;
            string css = new Browser(site).Get(sheet).Html;
            // A regular expression, so the class name's dots and braces are escaped.
            Assert.Matches("\\.Settings_panel_content_hide \\{ display: none; \\}", css);
            Assert.Contains("input[type=\"radio\"][value=\"\"] { display: none; }", css);
            AssertNothingLogged();
        }
    }
}
