/*
 * Drives the news module's settings page on the shared running site through Browser and checks
 * both the HTML it returns and the rows it stores. The constructor puts the portal's "check
 * permissions per article" flag on and module 1's off. Because the two values differ, a ticked or
 * unticked box shows which source the page used. Helpers find inputs, checked radio items, offered
 * links and listed items in the returned HTML with regular expressions, and read or rewrite module
 * 1's stored settings. Each test ends by comparing the log table's row count with the count taken
 * before it ran.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>
    /// Through the page: settings mode, section sources, filter by tags and
    /// filter by articles, for news module 1 on portal 0.
    /// </summary>
    [Collection("site")]
    public class PageSourcesAndFiltersTests
    {
        /// <summary>
        /// Form ids of the radio lists that choose each settings section's source: "0" takes the
        /// portal's values and "1" the module's. The section-source test posts "1" to all 22 at
        /// once.
        /// </summary>
        private static readonly string[] SourceLists =
        {
            "rblPerformanceSettingsSource", "rblPermisionsSource", "rblMainDisplaySettingsSource", "rblArticleSettingsSource",
            "rblCommentSettingsSource", "rblArticleImageSettingsSource", "rblImageInPostSettingsSource",
            "rblLanraVexGalleyIntegrationSettingsSource", "rblThemeSettingsSource", "rblAdvancedArticleSettingsSource",
            "rblPaidContentSettingsSource", "rblRelatedPrintRSSSetingsSource", "rblContentFormationSettingsSource",
            "rblImageUploadSettingsSource", "rblArticleRatingApproveSettingSource", "rblSocialSharing",
            "rblDNNSearchIntegrationSettingsSource", "rblAuthorProfiles", "rblImportedRSSArticles", "rblCustomFieldSettings",
            "rblCanonicalURLsSettings", "rblMetaAndStructuredDataSettings"
        };

        private readonly SiteFixture site;
        private readonly DataProvider db;
        /// <summary>
        /// Log row count taken before the test. Comparing against it rather than zero tolerates
        /// rows that earlier tests on the shared site left behind.
        /// </summary>
        private readonly long logRows;

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test in the
        /// class.
        /// </summary>
        public PageSourcesAndFiltersTests(SiteFixture site)
        {
            this.site = site;
            db = site.Database;
            logRows = LogRows();

            // Every test starts from the portal's "check permissions per article" on and a module
            // of its own with it off, every section following the portal.
            var portal = new SettingsController().GetPortalSettings(0) ?? new SettingsController.NewsPortalSettings { PortalID = 0 };
            // GetPortalSettings gives null while the portal has no stored row, which is why a new
            // object can stand in; saving either one writes portal 0's row.
            portal.QueryPermissionsPerArticles = true;
            portal.InsertUpdateNewsPortalSettings(portal);
            // A new object rather than the stored one, so saving replaces whatever an earlier test
            // left on module 1 with the type's defaults plus this flag.
            var module = new SettingsController.NewsModuleSettings { ModuleID = 1, QueryPermissionsPerArticles = false };
            module.InsertUpdateNewsModuleSettings(module);
        }

        /// <summary>
        /// Convert.ToInt64 accepts whichever boxed integer type the provider returns for COUNT(*).
        /// </summary>
        private long LogRows()
        {
            return Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_Log"));
        }

        /// <summary>
        /// Reads module 1's stored row each time it is called. This gives null when no row exists,
        /// so SetModule relies on the constructor having written one.
        /// </summary>
        private SettingsController.NewsModuleSettings Module()
        {
            return new SettingsController().GetModuleSettings(null, 1, false);
        }

        /// <summary>
        /// Read, change, write back: only the property the lambda sets differs from what was
        /// stored.
        /// </summary>
        private void SetModule(Action<SettingsController.NewsModuleSettings> change)
        {
            SettingsController.NewsModuleSettings module = Module();
            change(module);
            module.InsertUpdateNewsModuleSettings(module);
        }

        /// <summary>
        /// Returns the whole tag text, or "" when no input with that id is on the page. Tests look
        /// for "checked=" and "disabled=" inside it.
        /// </summary>
        private static string Input(Browser b, string id)
        {
            return Regex.Match(b.Html, "<input\\b[^>]*\\bid=\"EditSettings_" + id + "\"[^>]*>").Value;
        }

        /// <summary>The value of the checked item of a radio list, or null.</summary>
        private static string Chosen(Browser b, string list)
        {
            // The item id ends in a single digit, so only items 0 to 9 of a list can be found.
            // "checked=" may appear anywhere after the id inside the tag.
            Match m = Regex.Match(b.Html, "<input\\b[^>]*\\bid=\"EditSettings_" + list + "_\\d\"[^>]*checked=[^>]*>");
            return m.Success ? Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value : null;
        }

        /// <summary>Clicks a radio list's item as the browser does.</summary>
        private static Browser Choose(Browser b, string list, int index, string value)
        {
            // Sends the item's id as the event target and overrides the list's form field with the
            // new value. Without the override, Fields would send the item that is still checked.
            // The postback rewrites b itself, so callers may ignore the return value.
            return b.PostBack("EditSettings_" + list + "_" + index, new Dictionary<string, string> { { "EditSettings$" + list, value } });
        }

        private static Browser Save(Browser b, IDictionary<string, string> changes = null)
        {
            // The button's name goes in as the event target, not as a pressed-button field, since
            // isButton stays false.
            return b.PostBack(b.NameOf("btnSaveSettings"), changes);
        }

        /// <summary>(id, title) of the links that add an item to the given hidden list.</summary>
        private static string[] Offered(Browser b, string hiddenField)
        {
            // Returns only the link texts (the titles), in page order, for links whose script call
            // names the given hidden field and passes a numeric id.
            return Regex.Matches(b.Html, hiddenField + "', '[^']*', '(\\d+)'\\);\">([^<]*)</a>").Cast<Match>()
                .Select(m => m.Groups[2].Value).ToArray();
        }

        private static string[] Listed(Browser b)
        {
            // Texts of the already chosen items, in the order the page lists them.
            return Regex.Matches(b.Html, "<li class=\"RTESelectionOL\"[^>]*>([^<]*)</li>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void GeneralModeShowsAndSavesThePortalValuesModuleModeTheModules()
        {
            // Moving the performance section to module 1 makes the per-article box show the
            // module's own false, which gives the contrast the next asserts rely on.
            SetModule(m => m.PerformanceSettingsPMSource = false);
            var b = new Browser(site).Get("Default.aspx");
            // Mode "1" is this module's own settings, the state the constructor leaves.
            Assert.Equal("1", Chosen(b, "rblSettingsMode"));
            Assert.DoesNotContain("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            // "Edit the general settings" shows only while the module follows them.
            Assert.DoesNotContain("lbEnableEditPortalSettings", b.Html);

            // Following the general settings: the portal's value, locked; the save copies it.
            Choose(b, "rblSettingsMode", 0, "0");
            // Choosing mode "0" posts back at once, so the page already shows the portal's value
            // before any save.
            Assert.Contains("This module follows the general (portal) settings.", b.Html);
            Assert.Contains("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            Assert.Contains("disabled=", Input(b, "cbQueryPermissionsPerArticles"));
            // Saving in general mode copies the portal's true into module 1's own flag as well as
            // setting UseGeneralSettingsAll.
            Save(b);
            Assert.True(Module().UseGeneralSettingsAll);
            Assert.True(Module().QueryPermissionsPerArticles);
            // A fresh browser and page load shows the saved mode, not the one posted on b.
            Assert.Equal("0", Chosen(new Browser(site).Get("Default.aspx"), "rblSettingsMode"));

            // Back to this module's settings.
            b = new Browser(site).Get("Default.aspx");
            // Choose updates b in place, so the save posts from the page the choice produced.
            Save(Choose(b, "rblSettingsMode", 1, "1"));
            Assert.False(Module().UseGeneralSettingsAll);
            Assert.Equal("1", Chosen(new Browser(site).Get("Default.aspx"), "rblSettingsMode"));

            // Editing the general settings stores the portal's row.
            b = new Browser(site).Get("Default.aspx?msei=true");
            // With msei=true the page edits the portal's row: the box shows the portal's true and
            // is no longer locked.
            Assert.Contains("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            Assert.DoesNotContain("disabled=", Input(b, "cbQueryPermissionsPerArticles"));
            // A null value drops the checkbox field from the post, as a browser does for an
            // unticked box; the portal row then stores false.
            Save(b, new Dictionary<string, string> { { b.NameOf("cbQueryPermissionsPerArticles"), null } });
            Assert.False(new SettingsController().GetPortalSettings(0).QueryPermissionsPerArticles);

            // So does it for a module that has no stored settings yet; the module gets no row.
            db.ExecuteNonQuery("DELETE FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1");
            b = new Browser(site).Get("Default.aspx?msei=true");
            // Even without a module row, the portal editor's fields are editable.
            Assert.DoesNotContain("disabled=", Input(b, "tbNumberOfPosts"));
            Save(b, new Dictionary<string, string> { { b.NameOf("tbNumberOfPosts"), "25" } });
            Assert.Equal(25, new SettingsController().GetPortalSettings(0).NumberOfPosts);
            // ExecuteScalar gives null when the query finds no row, so the portal save created no
            // module row.
            Assert.Null(db.ExecuteScalar("SELECT Settings FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1"));
            Assert.Equal(logRows, LogRows());
        }

        [Fact]
        public void SectionSourceReloadsLocksAndIsSaved()
        {
            var b = new Browser(site).Get("Default.aspx");
            // After the constructor's reset, the performance section follows the portal: the box
            // shows the portal's true and is locked.
            Assert.Equal("0", Chosen(b, "rblPerformanceSettingsSource"));
            Assert.Contains("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            Assert.Contains("disabled=", Input(b, "cbQueryPermissionsPerArticles"));

            // Switching the source reloads the section from module 1 (false) and unlocks it
            // without saving.
            Choose(b, "rblPerformanceSettingsSource", 1, "1");
            Assert.DoesNotContain("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            Assert.DoesNotContain("disabled=", Input(b, "cbQueryPermissionsPerArticles"));

            // Every section taken from the module, saved and shown again.
            Save(b, SourceLists.ToDictionary(list => "EditSettings$" + list, list => "1"));
            SettingsController.NewsModuleSettings module = Module();
            // Reflects over every property whose name ends in "PMSource" and requires each to be
            // false after the save, that is, every section taken from the module.
            Assert.DoesNotContain(typeof(SettingsController.NewsModuleSettings).GetProperties().Where(p => p.Name.EndsWith("PMSource")), p => (bool)p.GetValue(module, null));
            b = new Browser(site).Get("Default.aspx");
            // A new page load shows "1" on every one of the 22 lists.
            Assert.All(SourceLists, list => Assert.Equal("1", Chosen(b, list)));

            // Back to the portal: its value, locked again.
            Choose(b, "rblPerformanceSettingsSource", 0, "0");
            // Returning to the portal source shows the portal's value and locks the box again,
            // still before any save.
            Assert.Contains("checked=", Input(b, "cbQueryPermissionsPerArticles"));
            Assert.Contains("disabled=", Input(b, "cbQueryPermissionsPerArticles"));

            // The authors' CC list comes from the chosen source, also when that source has none.
            var portal = new SettingsController().GetPortalSettings(0);
            // Written straight through the controller while page b is already open; the next
            // postback must read this current portal value.
            portal.CCEmailsForAuthors = "portal@example.com";
            portal.InsertUpdateNewsPortalSettings(portal);
            Choose(b, "rblAuthorProfiles", 0, "0");
            // The author profiles section from the portal shows the portal's list.
            Assert.Contains("portal@example.com", Input(b, "tbCCEmailsForAuthors"));
            Choose(b, "rblAuthorProfiles", 1, "1");
            // An empty result means no such text box is on the page at all, since module 1 has no
            // CC list of its own.
            Assert.Equal("", Input(b, "tbCCEmailsForAuthors"));
            // The portal's list is cleared and the module gets its own, the opposite of the case
            // above.
            portal.CCEmailsForAuthors = null;
            portal.InsertUpdateNewsPortalSettings(portal);
            SetModule(m => m.CCEmailsForAuthors = "module@example.com");
            b = new Browser(site).Get("Default.aspx");
            Assert.Contains("module@example.com", Input(b, "tbCCEmailsForAuthors"));
            // Unticking the CC checkbox and saving stores an empty string for the module's list,
            // not null.
            Save(b, new Dictionary<string, string> { { "EditSettings$cbCCEmailsForAuthors", null } });
            Assert.Equal("", Module().CCEmailsForAuthors);
            SetModule(m => m.CCEmailsForAuthors = "module@example.com");
            b = new Browser(site).Get("Default.aspx");
            Choose(b, "rblAuthorProfiles", 0, "0");
            // With the portal as source and the portal holding no list, the text box is absent and
            // the box is unticked, although the module has a list.
            Assert.Equal("", Input(b, "tbCCEmailsForAuthors"));
            Assert.DoesNotContain("checked=", Input(b, "cbCCEmailsForAuthors"));
            Assert.Equal(logRows, LogRows());
        }

        [Fact]
        public void FilterByTagsListsSortsPagesAndKeepsTheChosenTags()
        {
            // Both statements run in one call, clearing every tag and every module's tag filter.
            db.ExecuteNonQuery("DELETE FROM LanraVexNews_Tags; DELETE FROM LanraVexNews_ModuleFilterTags");
            for (int i = 1; i <= 12; i++)
            {
                // Tags 101 to 112, titled tag01 to tag12, each with a hit count equal to its
                // number. The popularity order is therefore the reverse of the title order.
                db.ExecuteNonQuery("INSERT INTO LanraVexNews_Tags (TagID, PortalID, Title, HitCount) VALUES (@p0, 0, @p1, @p2)", 100 + i, "tag" + i.ToString("00"), i);
            }
            // A portal 1 tag with the highest hit count. Its absence from the most-popular page
            // below shows that only portal 0's tags are offered.
            db.ExecuteNonQuery("INSERT INTO LanraVexNews_Tags (TagID, PortalID, Title, HitCount) VALUES (200, 1, 'other portal', 99)");
            // Takes the article section from module 1, so its filter controls are editable.
            SetModule(m => m.ArticlePMSource = false);

            var b = new Browser(site).Get("Default.aspx");
            // Ticking the box posts "on" for it. The first page offers ten tags by title: tag01 to
            // tag10.
            b.PostBack(b.NameOf("cbFilterArticlesByTags"), new Dictionary<string, string> { { b.NameOf("cbFilterArticlesByTags"), "on" } });
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "tag" + i.ToString("00")), Offered(b, "hfSelectedTags"));
            // Most popular sorts by hit count, highest first: counts 12 down to 3 give tag12 to
            // tag03.
            b.PostBack(b.NameOf("lbMostPopularTags"));
            Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => "tag" + i.ToString("00")), Offered(b, "hfSelectedTags"));
            // The next page of that order holds the remaining two, counts 2 and 1.
            b.PostBack(b.NameOf("ibFilterByTagsRight"));
            Assert.Equal(new[] { "tag02", "tag01" }, Offered(b, "hfSelectedTags"));

            // Tags 12 and 3 picked (the page's script writes "-112-103-"), saved and listed again;
            // an unchanged save keeps them.
            Save(b, new Dictionary<string, string> { { "EditSettings$hfSelectedTags", "-112-103-" } });
            Assert.True(Module().FilterByTags);
            b = new Browser(site).Get("Default.aspx");
            // Listed in the order the ids were written, not by title.
            Assert.Equal(new[] { "tag12", "tag03" }, Listed(b));
            // Fields resends the hidden field as rendered, so the saved ids must be written back
            // into it for this save to keep them.
            Save(b);
            // rowid is SQLite's implicit insertion-order column. Exactly two rows in written order
            // also shows the save replaced the list rather than adding to it.
            Assert.Equal(new[] { 112L, 103L }, db.ExecuteTable("SELECT TagID FROM LanraVexNews_ModuleFilterTags WHERE ModuleID = 1 ORDER BY rowid").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt64(r[0])));
            Assert.Equal(logRows, LogRows());
        }

        [Fact]
        public void FilterByArticlesListsPagesAndKeepsTheChosenArticles()
        {
            // Clears categories, articles, their links and every module's article filter in one
            // call.
            db.ExecuteNonQuery("DELETE FROM LanraVexNews_Categories; DELETE FROM LanraVexNews_Articles; DELETE FROM LanraVexNews_ArticleCategories; DELETE FROM LanraVexNews_ModuleFilterArticles");
            // Category 51 holds the listed articles; 52 holds one that must not appear.
            db.ExecuteNonQuery("INSERT INTO LanraVexNews_Categories (CategoryID, PortalID, CategoryName) VALUES (51, 0, 'News'), (52, 0, 'Sport')");
            for (int i = 1; i <= 25; i++)
            {
                // Articles 301 to 325, titled art01 to art25, with publish dates that rise with
                // the number, all in category 51.
                db.ExecuteNonQuery("INSERT INTO LanraVexNews_Articles (ArticleID, PortalID, Title, PublishDate) VALUES (@p0, 0, @p1, @p2)", 300 + i, "art" + i.ToString("00"), "2024-01-" + i.ToString("00") + " 00:00:00");
                db.ExecuteNonQuery("INSERT INTO LanraVexNews_ArticleCategories (ArticleID, CategoryID) VALUES (@p0, 51)", 300 + i);
            }
            // No publish date and only in category 52, so it is never offered for category 51.
            db.ExecuteNonQuery("INSERT INTO LanraVexNews_Articles (ArticleID, PortalID, Title) VALUES (399, 0, 'sport article')");
            db.ExecuteNonQuery("INSERT INTO LanraVexNews_ArticleCategories (ArticleID, CategoryID) VALUES (399, 52)");
            SetModule(m => m.ArticlePMSource = false);

            var b = new Browser(site).Get("Default.aspx");
            // Item 1 of the filter list switches from tags to articles.
            Choose(b, "rblFilterArticlesBy", 1, "filter-by-article");
            // Picking category 51 lists its articles newest first, ten to a page: art25 down to
            // art16.
            b.PostBack(b.NameOf("ddlCategoryIDListFilterByArticle"), new Dictionary<string, string> { { b.NameOf("ddlCategoryIDListFilterByArticle"), "51" } });
            Assert.Equal(Enumerable.Range(16, 10).Reverse().Select(i => "art" + i.ToString("00")), Offered(b, "hfSelectedArticles"));
            // Two pages forward reaches the third page, which holds the last five of the 25
            // articles.
            b.PostBack(b.NameOf("ibArticlePagerRight"));
            b.PostBack(b.NameOf("ibArticlePagerRight"));
            Assert.Equal(new[] { "art05", "art04", "art03", "art02", "art01" }, Offered(b, "hfSelectedArticles"));

            // Articles 12 and 1 picked, saved and listed again; an unchanged save keeps them.
            Save(b, new Dictionary<string, string> { { "EditSettings$hfSelectedArticles", "-312-301-" } });
            Assert.True(Module().FilterByArticleID);
            b = new Browser(site).Get("Default.aspx");
            Assert.Equal("filter-by-article", Chosen(b, "rblFilterArticlesBy"));
            // Each listed item shows the title and the article id.
            Assert.Equal(new[] { "art12 / 312", "art01 / 301" }, Listed(b));
            Save(b);
            // Checks the stored rows in insertion order after the unchanged save: still exactly
            // 312 then 301.
            Assert.Equal(new[] { 312L, 301L }, db.ExecuteTable("SELECT ArticleID FROM LanraVexNews_ModuleFilterArticles WHERE ModuleID = 1 ORDER BY rowid").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt64(r[0])));
            Assert.Equal(logRows, LogRows());
        }
    }
}
