/*
 * Checks the settings page's save, cancel and tool buttons by driving it as the portal
 * administrator and reading what the response or the database shows afterwards. Tests that change
 * stored settings wrap their work in StoredSettings, which reads portal 0's and module 1's
 * settings rows when created and writes them back on dispose. Several tests remove the rows and
 * folders they add in finally blocks. LogCount lets a test show that an action wrote no log rows,
 * and InputValue and LinkHref pull decoded values from rendered inputs and links by their client
 * ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>
    /// Saving, closing and the page's tools (characters, social connections, search index, AMP pages,
    /// switched-off settings), run through the page as the portal's administrator. Each test puts back the stored settings rows it changes.
    /// </summary>
    [Collection("site")]
    public class PageSaveAndToolsTests
    {
        /// <summary>
        /// Prefix of form field names inside the settings control, used when a test posts a field
        /// by its name.
        /// </summary>
        private const string Es = "EditSettings$";
        private readonly SiteFixture site;

        public PageSaveAndToolsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SaveStoresTheValuesRefusesABadDateAndCseiSavesAndCloses()
        {
            // Dispose runs when the block ends, even after a failed assertion, so the two settings
            // rows are put back.
            using (new StoredSettings(site))
            {
                // The module keeps its own settings, and its main display section is its own.
                site.Database.ExecuteNonQuery("UPDATE LanraVexNews_ModuleSettings SET Settings = json_set(Settings, '$.UseGeneralSettingsAll', json('false')) WHERE ModuleID = 1");
                var browser = new Browser(site).Get("Default.aspx");

                // A browser saves only when every list that a required validator checks offers a value.
                string markup = File.ReadAllText(Path.Combine(site.SiteDir, "DesktopModules", "LanraVexNews", "Administration", "EditSettings.ascx"));
                foreach (Match required in Regex.Matches(markup, "<asp:RequiredFieldValidator\\b[^>]*ControlToValidate=\"(ddl\\w+)\""))
                {
                    Match list = Regex.Match(browser.Html, "<select\\b[^>]*\\bid=\"EditSettings_" + required.Groups[1].Value + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
                    if (list.Success) Assert.Matches("<option\\b[^>]*value=\"[^\"]+\"", list.Groups[1].Value);
                }
                browser.PostBack(Es + "rblMainDisplaySettingsSource", new Dictionary<string, string> { { Es + "rblMainDisplaySettingsSource", "1" } });
                // Only tbNumberOfPosts is changed, and a fresh browser then reads 13 back from
                // storage.
                browser.PostBack(browser.NameOf("btnSaveSettings"), new Dictionary<string, string> { { Es + "tbNumberOfPosts", "13" } });
                Assert.Contains("The settings were saved.", browser.Html);
                Assert.Equal("13", InputValue(new Browser(site).Get("Default.aspx").Html, "tbNumberOfPosts"));

                // A fixed publish date that is no date is refused with its message; nothing is stored.
                browser.PostBack(browser.NameOf("ddlPublishDateSettings"), new Dictionary<string, string> { { Es + "ddlPublishDateSettings", "1" } });
                browser.PostBack(browser.NameOf("btnSaveSettings"), new Dictionary<string, string> { { Es + "tbxPublishDate", "no date" }, { Es + "tbNumberOfPosts", "14" } });
                Assert.Contains("The publish date is not a valid date.", browser.Html);
                // The count still reads 13, not the 14 posted with the bad date, so the refused
                // save stored none of its values.
                Assert.Equal("13", InputValue(new Browser(site).Get("Default.aspx").Html, "tbNumberOfPosts"));

                // csei=true saves at once and returns to the module's page, with nothing logged.
                long logged = LogCount();
                var csei = new Browser(site).Get("Default.aspx?csei=true");
                Assert.Equal(HttpStatusCode.Found, csei.Response.StatusCode);
                Assert.EndsWith("tabid=1", csei.Response.Headers.Location.ToString());
                Assert.NotNull(site.Database.ExecuteScalar("SELECT 1 FROM LanraVexNews_PortalSettings WHERE PortalID = 0"));
                Assert.Equal(logged, LogCount());
            }
        }

        [Fact]
        public void CancelAndCloseReturnToTheModulesPage()
        {
            var browser = new Browser(site).Get("Default.aspx");
            Assert.Matches("id=\"EditSettings_linkClose\" href=\"/Default.aspx\\?tabid=1\"", browser.Html);
            // Cancel answers with a redirect to the same address as the close link.
            browser.PostBack(browser.NameOf("btnCancel"));
            Assert.Equal(HttpStatusCode.Found, browser.Response.StatusCode);
            Assert.Equal("/Default.aspx?tabid=1", browser.Response.Headers.Location.ToString());

            // A news module on another page returns there; that page's address names no module.
            site.Database.ExecuteNonQuery("INSERT INTO Tabs (TabID, PortalID, TabName) VALUES (32, 0, 'Other'); INSERT INTO Modules (ModuleID, TabID, PortalID, ModuleTitle, FriendlyName) VALUES (32, 32, 0, 'News', 'LanraVexNews')");
            try
            {
                browser = new Browser(site).Get("Default.aspx?tabid=32&mid=32");
                browser.PostBack(browser.NameOf("btnCancel"));
                Assert.Equal("/Default.aspx?tabid=32", browser.Response.Headers.Location.ToString());
                // A GET of the returned address answering 200 shows it leads to a working page.
                Assert.Equal(HttpStatusCode.OK, new Browser(site).Get("Default.aspx?tabid=32").Response.StatusCode);
            }
            finally
            {
                // The module row is deleted before the tab it points to.
                site.Database.ExecuteNonQuery("DELETE FROM Modules WHERE ModuleID = 32; DELETE FROM Tabs WHERE TabID = 32");
            }
        }

        [Fact]
        public void ACharacterPairIsAddedAndListedAndAnIdenticalPairIsRefused()
        {
            var browser = new Browser(site).Get("Default.aspx");
            // A browser posts the form in the charset the page declares, and the server reads UTF-8.
            Assert.True(Regex.IsMatch(browser.Html, "<meta charset=\"utf-8\"", RegexOptions.IgnoreCase) || browser.Response.Content.Headers.ContentType.CharSet == "utf-8");
            // The old text %q starts with a percent sign, and the table cell must show it
            // unchanged.
            browser.PostBack(browser.NameOf("btnAddCharacter"), new Dictionary<string, string> { { Es + "tbOldCharacter", "%q" }, { Es + "tbNewCharacter", "pq" } }, true);
            Assert.Matches("<td>%q</td><td>pq</td>", browser.Html);
            browser.PostBack(browser.NameOf("btnAddCharacter"), new Dictionary<string, string> { { Es + "tbOldCharacter", "zz" }, { Es + "tbNewCharacter", "zz" } }, true);
            // The pair whose old and new text are the same (zz, zz) is refused, so of the two old
            // texts only %q has a row and the count is 1.
            Assert.Equal(1L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_CharList WHERE PortalID = 0 AND OldChar IN ('%q', 'zz')")));
            // Removes the added pair so reruns start without it.
            site.Database.ExecuteNonQuery("DELETE FROM LanraVexNews_CharList WHERE OldChar = '%q'");
        }

        [Fact]
        public void TwitterGivesAnAccessTokenForAPinAndFacebookAndLinkedInLinksCarryTheAppIds()
        {
            using (new StoredSettings(site))
            {
                // INSERT OR IGNORE makes sure portal 0 has a settings row for json_set to update;
                // all six keys go in one json_set call as path and value pairs.
                site.Database.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_PortalSettings (PortalID, Settings) VALUES (0, '{}')");
                site.Database.ExecuteNonQuery("UPDATE LanraVexNews_PortalSettings SET Settings = json_set(Settings, '$.TwitterConsumerKey', 'ck-16', '$.TwitterConsumerSecret', 'cs-16', "
                    + "'$.FacebookAppID', 'fb-app-16', '$.FacebookAppSecret', 'fb-secret', '$.LinkedInClientID', 'li-client-16', '$.LinkedInClientSecret', 'li-secret') WHERE PortalID = 0");
                var browser = new Browser(site).Get("Default.aspx");

                // Opening the wizard fills hfTwitterRequestToken, and the authorize link must
                // carry the same token.
                browser.PostBack(browser.NameOf("btnOpenTwitterConnectionWizzard"), null, true);
                string requestToken = InputValue(browser.Html, "hfTwitterRequestToken");
                Assert.False(string.IsNullOrEmpty(requestToken));
                Assert.Equal("https://api.twitter.com/oauth/authorize?oauth_token=" + requestToken, LinkHref(browser.Html, "hlSetupTwitter"));
                browser.PostBack(browser.NameOf("btnCheckTwitterPIN"), new Dictionary<string, string> { { browser.NameOf("tbTwitterPinCode"), "4711" } }, true);
                // After the PIN is posted, the access token field holds 40 lower-case hex
                // characters.
                Assert.Matches("^[0-9a-f]{40}$", InputValue(browser.Html, "hfTwitterAccessToken"));

                browser.PostBack(browser.NameOf("btnOpenFacebookConnectionPanel"), null, true);
                // Each link starts with the service's authorization address and the configured
                // client id, followed by further query parameters.
                Assert.StartsWith("https://www.facebook.com/dialog/oauth?client_id=fb-app-16&", LinkHref(browser.Html, "hlConnectToFacebook"));
                browser.PostBack(browser.NameOf("btnOpenLinkedInConnectionPanel"), null, true);
                Assert.StartsWith("https://www.linkedin.com/uas/oauth2/authorization?response_type=code&client_id=li-client-16&", LinkHref(browser.Html, "hlConnectToLinkedIn"));
            }
        }

        [Fact]
        public void ThisPortalsOrEveryPortalsIndexedArticlesAreRemoved()
        {
            // Two rows for portal 0 and one for portal 5 with no module let the two buttons be
            // told apart.
            site.Database.ExecuteNonQuery("INSERT INTO LanraVexNews_SearchIndex (PortalID, ModuleID, ArticleID) VALUES (0, 1, 171), (0, 1, 172), (5, NULL, 173)");
            var browser = new Browser(site).Get("Default.aspx");
            browser.PostBack(browser.NameOf("btnClearSearchIndexer"), null, true);
            Assert.Equal(0L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_SearchIndex WHERE PortalID = 0")));
            // The first button clears only portal 0's rows, so article 173 of portal 5 stays.
            Assert.NotNull(site.Database.ExecuteScalar("SELECT 1 FROM LanraVexNews_SearchIndex WHERE ArticleID = 173"));
            browser.PostBack(browser.NameOf("btnClearSearchIndexerAll"), null, true);
            // The second button empties the whole table, whatever the portal.
            Assert.Equal(0L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_SearchIndex")));
        }

        [Fact]
        public void AmpTemplatesFollowTheThemeAndTheModulesAmpPagesAreDeleted()
        {
            string moduleRoot = Path.Combine(site.SiteDir, "DesktopModules", "LanraVexNews");
            // The theme folder and the AMPArticleTemplates folder share the name AmpTwo. The page
            // offers the theme as AmpTwo (host) and reads its templates from the matching folder.
            string theme = Path.Combine(moduleRoot, "App_Themes", "AmpTwo"), templates = Path.Combine(moduleRoot, "AMPArticleTemplates", "AmpTwo");
            Directory.CreateDirectory(theme);
            Directory.CreateDirectory(templates);
            File.WriteAllText(Path.Combine(templates, "Two.html"), "<html></html>");
            try
            {
                // INSERT OR REPLACE keeps reruns from failing on existing keys, and module 99's
                // row must survive the module 1 delete.
                site.Database.ExecuteNonQuery("INSERT OR REPLACE INTO LanraVexNews_AMPPages (ModuleID, ArticleID, Html, CreatedOnDate) VALUES (1, 181, '<html/>', '2026-01-01'), (99, 182, '<html/>', '2026-01-01')");
                var browser = new Browser(site).Get("Default.aspx");
                string themes = Regex.Match(browser.Html, "<select[^>]*ddlAMPArticleTheme\".*?</select>", RegexOptions.Singleline).Value;
                // The option's value is HTML-decoded before posting, since entities in the markup
                // would not match the value the page expects back.
                string themeValue = WebUtility.HtmlDecode(Regex.Match(themes, "<option[^>]*value=\"([^\"]*)\">AmpTwo \\(host\\)</option>").Groups[1].Value);
                browser.PostBack(browser.NameOf("ddlAMPArticleTheme"), new Dictionary<string, string> { { Es + "ddlAMPArticleTheme", themeValue } });
                string list = Regex.Match(browser.Html, "<select[^>]*ddlAMPArticleTemplate\".*?</select>", RegexOptions.Singleline).Value;
                Assert.Contains("Two.html", list);
                Assert.DoesNotContain("Article.html", list);

                // Deletes module 1's AMP pages; the message and both row checks follow.
                browser.PostBack(browser.NameOf("btnDeleteCreatedAMPArticles"), null, true);
                Assert.Contains("The AMP pages of this module were deleted.", browser.Html);
                Assert.Equal(0L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_AMPPages WHERE ModuleID = 1")));
                Assert.NotNull(site.Database.ExecuteScalar("SELECT 1 FROM LanraVexNews_AMPPages WHERE ModuleID = 99"));
            }
            finally
            {
                site.Database.ExecuteNonQuery("DELETE FROM LanraVexNews_AMPPages WHERE ModuleID = 99");
                // Both folders are removed with their contents, so later tests see no AmpTwo
                // theme.
                Directory.Delete(theme, true);
                Directory.Delete(templates, true);
            }
        }

        [Fact]
        public void WhenTheSettingsAreSwitchedOffTheAdministratorIsSentOn()
        {
            long logged = LogCount();
            // While this SettingsData row exists, opening the page answers with a redirect whose
            // location names ctl=Activate.
            site.Database.ExecuteNonQuery("INSERT OR IGNORE INTO LanraVexNews_SettingsData (SettingsDataID) VALUES (8)");
            try
            {
                var browser = new Browser(site).Get("Default.aspx");
                Assert.Equal(HttpStatusCode.Found, browser.Response.StatusCode);
                Assert.Contains("ctl=Activate", browser.Response.Headers.Location.ToString());
                // The example page shows the Activate control's place, without a second redirect.
                Assert.Equal(HttpStatusCode.OK, new Browser(site).Get(browser.Response.Headers.Location.ToString().TrimStart('/')).Response.StatusCode);
                // An unchanged count shows that neither request wrote a log row.
                Assert.Equal(logged, LogCount());
            }
            finally
            {
                site.Database.ExecuteNonQuery("DELETE FROM LanraVexNews_SettingsData WHERE SettingsDataID = 8");
            }
            // Once the row is gone the page answers 200 again, so the redirect came from that row
            // alone.
            Assert.Equal(HttpStatusCode.OK, new Browser(site).Get("Default.aspx").Response.StatusCode);
        }

        private long LogCount()
        {
            return Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_Log"));
        }

        private static string InputValue(string html, string id)
        {
            // The input tag is found by its id first, and its value attribute is read from that
            // tag alone, so the order of attributes does not matter. Entities such as &amp; are
            // decoded, and a missing input gives an empty string.
            Match input = Regex.Match(html, "<input\\b[^>]*\\bid=\"EditSettings_" + id + "\"[^>]*>");
            return WebUtility.HtmlDecode(Regex.Match(input.Value, "\\bvalue=\"([^\"]*)\"").Groups[1].Value);
        }

        private static string LinkHref(string html, string id)
        {
            // Like InputValue, but reads the href of the link with that id, decoded, or an empty
            // string when no link matches.
            Match link = Regex.Match(html, "<a\\b[^>]*\\bid=\"EditSettings_" + id + "\"[^>]*>");
            return WebUtility.HtmlDecode(Regex.Match(link.Value, "\\bhref=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>Keeps the stored portal 0 and module 1 settings rows and puts them back on dispose.</summary>
        private sealed class StoredSettings : IDisposable
        {
            private readonly SiteFixture site;
            /// <summary>
            /// Settings as read when the object was created; null when the row did not exist, in
            /// which case Restore leaves the row deleted.
            /// </summary>
            private readonly object storedPortalSettings, storedModuleSettings;

            public StoredSettings(SiteFixture site)
            {
                this.site = site;
                storedPortalSettings = site.Database.ExecuteScalar("SELECT Settings FROM LanraVexNews_PortalSettings WHERE PortalID = 0");
                storedModuleSettings = site.Database.ExecuteScalar("SELECT Settings FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1");
            }

            public void Dispose()
            {
                Restore("LanraVexNews_PortalSettings", "PortalID", 0, storedPortalSettings);
                Restore("LanraVexNews_ModuleSettings", "ModuleID", 1, storedModuleSettings);
            }

            private void Restore(string table, string key, int id, object settings)
            {
                // Whatever the test left is deleted first, so restoring works whether the test
                // changed, added or removed the row; values go in through the @p0 and @p1
                // parameters.
                site.Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE " + key + " = @p0", id);
                if (settings != null)
                {
                    site.Database.ExecuteNonQuery("INSERT INTO " + table + " (" + key + ", Settings) VALUES (@p0, @p1)", id, settings);
                }
            }
        }
    }
}
