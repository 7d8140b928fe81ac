/*
 * Drives the news module's settings page as the portal administrator through a shared site
 * fixture, then checks the rendered HTML and the rows the page writes to the site's database. Each
 * test seeds rows with Sql and opens module 1 through OpenNewModule, so that only the sections it
 * names use the module's own settings. It then changes fields by postbacks and saves through Save.
 * Results are read back with Scalar, or by opening a fresh browser to see the stored values bound
 * again. The static helpers find controls in the returned markup with regular expressions over
 * ASP.NET naming prefixes such as EditSettings$ and EditSettings_.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using EvriRen.Modules.LanraVexNews;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>Permissions, portal sharing, categories, custom-field filters and themes, run through the page as the administrator.</summary>
    [Collection("site")]
    public class PagePermissionsAndThemesTests
    {
        /// <summary>
        /// The Collection attribute puts this class with the other "site" classes, which xUnit does
        /// not run in parallel with each other; that matters because every test here edits module
        /// 1's stored rows.
        /// </summary>
        private readonly SiteFixture site;

        /// <summary>
        /// xUnit builds a new instance for each test and passes in the fixture.
        /// </summary>
        public PagePermissionsAndThemesTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Runs the statements against the site's database.</summary>
        private void Sql(params string[] statements)
        {
            // Statements run one at a time in the given order, so a later statement can rely on
            // rows an earlier one inserted or deleted.
            foreach (string statement in statements)
            {
                site.Database.ExecuteNonQuery(statement);
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, so counts and group_concat results
        /// are compared as strings such as "2"; Convert.ToString gives an empty string for a null
        /// or DBNull result.
        /// </summary>
        private string Scalar(string sql)
        {
            return Convert.ToString(site.Database.ExecuteScalar(sql));
        }

        /// <summary>
        /// Opens the page for news module 1 as a module without stored settings (every section
        /// follows the portal and is locked), then takes the named sections' source lists to
        /// "Use settings for this module" ("1"), as the user does.
        /// </summary>
        private Browser OpenNewModule(params string[] ownSections)
        {
            // Removing module 1's stored settings row makes the page treat it as a new module, so
            // each test starts from the same state whatever an earlier test saved.
            Sql("DELETE FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1");
            Browser browser = new Browser(site).Get("Default.aspx");
            foreach (string list in ownSections)
            {
                // Posts each radio change as ASP.NET does: the event target is the "1" item's
                // client id, ending in _1, and the list's form name carries the value "1".
                // Sections switch one after another, each on the page returned by the previous
                // postback.
                browser.PostBack("EditSettings_" + list + "_1", new Dictionary<string, string> { { "EditSettings$" + list, "1" } });
            }
            return browser;
        }

        /// <summary>
        /// Clicks Save (the one at the bottom: the toolbar's is hidden in module mode). The five
        /// "open details from" lists get module 1 chosen: their "current instance" item is not
        /// yet a value the save can read.
        /// </summary>
        private static Browser Save(Browser browser, Dictionary<string, string> changes = null)
        {
            // Copies the caller's changes so the forced values below never alter the caller's
            // dictionary; a null changes argument means no extra fields.
            var all = new Dictionary<string, string>(changes ?? new Dictionary<string, string>());
            foreach (string list in new[] { "UserJurnal", "GroupJurnal", "Twitter", "Facebook", "LinkedIn" })
            {
                // Set after the copy, so module 1 wins even if the caller passed another value for
                // one of these five lists.
                all["EditSettings$ddlOpenDetailsFrom" + list] = "1";
            }
            // A save must answer 200, so a redirect or error page fails here rather than at a
            // later assertion on missing markup.
            browser.PostBack(browser.NameOf("btnSaveSettings"), all);
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
            return browser;
        }

        /// <summary>The naming prefix ("EditSettings$gvX$ctlNN$") of the grid row whose hidden field holds the value.</summary>
        private static string Row(Browser browser, string grid, string hiddenField, string value)
        {
            // ASP.NET names grid rows EditSettings$grid$ctlNN$, where NN depends on the row's
            // position, so the prefix is found through the hidden field holding the row's key. The
            // grid, field and value go into the pattern unescaped and must hold no regex
            // metacharacters. For example, gvUserPremissions, hfnUserID and "10" match
            // name="EditSettings$gvUserPremissions$ctl03$hfnUserID" value="10" and return
            // EditSettings$gvUserPremissions$ctl03$.
            Match m = Regex.Match(browser.Html, "name=\"(EditSettings\\$" + grid + "\\$ctl\\d+\\$)" + hiddenField + "\" value=\"" + value + "\"");
            Assert.True(m.Success, grid + " has no row for " + value);
            return m.Groups[1].Value;
        }

        private static bool IsChecked(Browser browser, string name)
        {
            // The name is escaped because row prefixes contain $. The checked attribute must come
            // after the name inside the same tag; a tag with checked before the name does not
            // match.
            return Regex.IsMatch(browser.Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*checked=\"checked\"");
        }

        /// <summary>The options of the page's list with that id.</summary>
        private static string List(Browser browser, string id)
        {
            // Singleline with a lazy group lets the options span lines and stops at the first
            // closing tag. The id must be the tag's last attribute, because the pattern ends with
            // "\">". An unknown id gives an empty string.
            return Regex.Match(browser.Html, "<select[^>]*id=\"EditSettings_" + id + "\">(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        }

        private static string Message(Browser browser)
        {
            // Reads the add-user label's text up to the first tag; a missing label and an empty
            // one both give an empty string.
            return Regex.Match(browser.Html, "id=\"EditSettings_lblAdduserMessage\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void PermissionsShowAddDeleteAndSaveRights()
        {
            // INSERT OR IGNORE keeps seeded users and categories across reruns, and both
            // permission tables are emptied so the count below sees only this test's additions.
            Sql("INSERT OR IGNORE INTO Users (UserID, PortalID, Username, DisplayName) VALUES (10, 0, 'editor', 'Editor'), (11, 0, 'writer', 'Writer')",
                "INSERT OR IGNORE INTO LanraVexNews_Categories (CategoryID, PortalID, CategoryName) VALUES (101, 0, 'Sport'), (103, 0, 'Politics')",
                "DELETE FROM LanraVexNews_RolePermissions", "DELETE FROM LanraVexNews_UserPermissions");
            Browser browser = OpenNewModule("rblPermisionsSource");

            // The name "nobody" expects the no-user message, while admin and host expect the
            // administrators message; each postback replaces the label, so each message is checked
            // right after its own attempt.
            foreach (string refused in new[] { "nobody", "admin", "host" })
            {
                browser.PostBack(browser.NameOf("lbUsernameAdd"), new Dictionary<string, string> { { browser.NameOf("tbUserNameToAdd"), refused } });
                Assert.Equal(refused == "nobody" ? "No user has this name." : "Administrators and superusers always have every right and cannot be added.", Message(browser));
            }
            // Writer's message overwrites editor's, so only the second is asserted. The count of 2
            // shows each add stored a module 1 row at once, before any Save.
            browser.PostBack(browser.NameOf("lbUsernameAdd"), new Dictionary<string, string> { { browser.NameOf("tbUserNameToAdd"), "editor" } });
            browser.PostBack(browser.NameOf("lbUsernameAdd"), new Dictionary<string, string> { { browser.NameOf("tbUserNameToAdd"), "writer" } });
            Assert.Equal("User writer was added.", Message(browser));
            Assert.Equal("2", Scalar("SELECT COUNT(*) FROM LanraVexNews_UserPermissions WHERE ModuleID = 1"));

            // Registered Users may approve and show articles of two chosen categories; editor may approve.
            string role = Row(browser, "gvRolePremissions", "hfnRoleID", "1"), editor = Row(browser, "gvUserPremissions", "hfnUserID", "10");
            // Field names are a row prefix plus a control id, and hfCategories holds category ids
            // with commas on both sides. The posted checkbox is SubmitArticleCheck, but the stored
            // JSON is checked for ApproveArticles, which ties that checkbox to that right.
            Save(browser, new Dictionary<string, string> { { role + "SubmitArticleCheck", "on" }, { role + "hfCategories", ",101,103," }, { editor + "SubmitArticleCheck", "on" } });
            Assert.Contains("\"ApproveArticles\":true", Scalar("SELECT Rights FROM LanraVexNews_RolePermissions WHERE ModuleID = 1 AND RoleID = 1"));
            Assert.Contains("\"ApproveArticles\":true", Scalar("SELECT Rights FROM LanraVexNews_UserPermissions WHERE ModuleID = 1 AND UserID = 10"));

            // Deleting writer's row binds the grid again from what is stored.
            string writer = Row(browser, "gvUserPremissions", "hfnUserID", "11");
            // The row's delete link calls __doPostBack with HTML-encoded quotes (&#39;). The event
            // target is the writer row's prefix plus everything up to the closing quote, and
            // posting it removes the row.
            browser.PostBack(Regex.Match(browser.Html, "__doPostBack\\(&#39;(" + Regex.Escape(writer) + "[^&]*)&#39;").Groups[1].Value);
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM LanraVexNews_UserPermissions WHERE UserID = 11"));
            // The prefix is looked up again because rebinding after the deletion can renumber the
            // ctlNN part.
            Assert.True(IsChecked(browser, Row(browser, "gvUserPremissions", "hfnUserID", "10") + "SubmitArticleCheck"));

            // A fresh browser sends no view state from the earlier session, so the checked box and
            // categories must come from storage.
            browser = new Browser(site).Get("Default.aspx");
            role = Row(browser, "gvRolePremissions", "hfnRoleID", "1");
            Assert.True(IsChecked(browser, role + "SubmitArticleCheck"));
            // The two categories may come back in either order between the surrounding commas.
            Assert.Matches("name=\"" + Regex.Escape(role) + "hfCategories\" value=\",(103,101|101,103),\"", browser.Html);
            // Taking the rights from the general level shows its user rows, not the module's.
            browser.PostBack("EditSettings_rblPermisionsSource_0", new Dictionary<string, string> { { "EditSettings$rblPermisionsSource", "0" } });
            // The $ signs are escaped here by hand, since the pattern is written out rather than
            // built with Regex.Escape.
            Assert.DoesNotMatch("name=\"EditSettings\\$gvUserPremissions\\$ctl\\d+\\$hfnUserID\" value=\"10\"", browser.Html);

            // The general settings store the portal's rights.
            browser = new Browser(site).Get("Default.aspx?msei=true");
            Save(browser, new Dictionary<string, string> { { Row(browser, "gvRolePremissions", "hfnRoleID", "2") + "SubmitArticleCheck", "on" } });
            Assert.Contains("\"ApproveArticles\":true", Scalar("SELECT Rights FROM LanraVexNews_RolePermissions WHERE ModuleID IS NULL AND RoleID = 2"));
        }

        [Fact]
        public void PortalSharingIsStoredAndOffersTheSharedInstances()
        {
            // Portal 1, its tab and module 2 give a second portal with a news instance to share.
            // Old sharing rows are removed so that the SharedPortalID read below is this test's.
            Sql("INSERT OR IGNORE INTO Portals (PortalID, PortalName) VALUES (1, 'Second site')",
                "INSERT OR IGNORE INTO Tabs (TabID, PortalID, TabName) VALUES (2, 1, 'Start')",
                "INSERT OR IGNORE INTO Modules (ModuleID, TabID, PortalID, ModuleTitle, FriendlyName) VALUES (2, 2, 1, 'Second news', 'LanraVexNews')",
                "DELETE FROM LanraVexNews_PortalSharing");
            try
            {
                Browser browser = OpenNewModule("rblMainDisplaySettingsSource", "rblCanonicalURLsSettings");
                Assert.Matches("<option value=\"1\">Second site</option>", browser.Html);
                // Portal 1 is posted in lbSharingPortalID together with the sharing button, after
                // which the shared portal's module appears once in the canonical links list.
                browser.PostBack(browser.NameOf("btnSharingPortal"), new Dictionary<string, string> { { browser.NameOf("lbSharingPortalID"), "1" } }, true);
                Assert.Single(Regex.Matches(List(browser, "ddlCanonicalLinksNewsInstance"), "Second news"));
                // Sharing takes the permissions from the module and locks the portal choice.
                Assert.Matches("id=\"EditSettings_rblPermisionsSource_0\"[^>]*disabled=\"disabled\"", browser.Html);

                // Saving writes module 1's sharing row, and the fresh page then shows portal 1 as
                // the selected portal.
                Save(browser);
                Assert.Equal("1", Scalar("SELECT SharedPortalID FROM LanraVexNews_PortalSharing WHERE ModuleID = 1"));
                browser = new Browser(site).Get("Default.aspx");
                Assert.Contains("<option selected=\"selected\" value=\"1\">Second site</option>", browser.Html);
                // The shared portal's instance is offered once, for canonical links only.
                Assert.Single(Regex.Matches(List(browser, "ddlCanonicalLinksNewsInstance"), "Second news"));
                // List matches the whole id, so this checks ddlOpenDetails alone and not the five
                // ddlOpenDetailsFrom lists.
                Assert.DoesNotContain("Second news", List(browser, "ddlOpenDetails"));

                // Editing the general settings from the module's page stays on this portal's
                // categories on the postbacks that follow.
                Sql("INSERT OR IGNORE INTO LanraVexNews_Categories (CategoryID, PortalID, CategoryName) VALUES (901, 1, 'Shared desk')");
                // The module's settings are read, changed and written back through the controller,
                // so the next page load finds UseGeneralSettingsAll already set.
                var module = new SettingsController().GetModuleSettings(null, 1, false);
                module.UseGeneralSettingsAll = true;
                module.InsertUpdateNewsModuleSettings(module);
                browser = new Browser(site).Get("Default.aspx");
                browser.PostBack(browser.NameOf("lbEnableEditPortalSettings"));
                // A postback with an empty event target follows the enabling click, to check that
                // the tree still shows this portal's categories on a later round trip.
                browser.PostBack("");
                // The tree is present, so the missing c901 node below means the other portal's
                // category was left out, not that no tree was drawn.
                Assert.Contains("phDinamicTreeView_tree", browser.Html);
                Assert.DoesNotContain("phDinamicTreeView_c901", browser.Html);
            }
            finally
            {
                // Child rows are deleted before the rows they point to: settings and sharing, then
                // the module, its tab and the portal.
                Sql("DELETE FROM LanraVexNews_Categories WHERE CategoryID = 901", "DELETE FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1", "DELETE FROM LanraVexNews_PortalSharing", "DELETE FROM Modules WHERE ModuleID = 2", "DELETE FROM Tabs WHERE TabID = 2", "DELETE FROM Portals WHERE PortalID = 1");
            }
        }

        [Fact]
        public void CategoriesGroupsAndAuthorsAreListedSavedAndShownAgain()
        {
            // Football is a child of Sport. Users 10 and 2 are authors, and user 10 is in the
            // Reporters group.
            Sql("INSERT OR IGNORE INTO Users (UserID, PortalID, Username, DisplayName) VALUES (10, 0, 'editor', 'Editor')",
                "INSERT OR IGNORE INTO LanraVexNews_Categories (CategoryID, PortalID, ParentCategoryID, CategoryName) VALUES (101, 0, NULL, 'Sport'), (102, 0, 101, 'Football'), (103, 0, NULL, 'Politics')",
                "INSERT OR IGNORE INTO LanraVexNews_Groups (GroupID, PortalID, GroupName) VALUES (201, 0, 'Reporters')",
                "INSERT OR IGNORE INTO LanraVexNews_Authors (PortalID, UserID) VALUES (0, 10), (0, 2)",
                "INSERT OR IGNORE INTO LanraVexNews_GroupAuthors (GroupID, UserID) VALUES (201, 10)");
            Browser browser = OpenNewModule("rblArticleSettingsSource", "rblMainDisplaySettingsSource");
            // Labels are matched with their surrounding > and <, so a name inside an attribute or
            // a longer text does not count.
            foreach (string label in new[] { ">Sport<", ">Football<", ">Politics<", ">Reporters<", ">Editor<", ">Administrator Account<" })
            {
                Assert.Contains(label, browser.Html);
            }

            // The two show-all checkboxes are posted as null while three tree nodes get "on": c102
            // for Football, g201 for Reporters and a2 for user 2. The asserts below show that only
            // these nodes were stored.
            Save(browser, new Dictionary<string, string>
            {
                { browser.NameOf("cbDisplayAllCategories"), null }, { "EditSettings$phDinamicTreeView_c102", "on" },
                { browser.NameOf("cbShowAllAuthors"), null }, { "EditSettings$phGroupsAndAuthorsTreeView_g201", "on" }, { "EditSettings$phGroupsAndAuthorsTreeView_a2", "on" }
            });
            // group_concat gives a single id here, so ticking Football without its parent Sport
            // stores only 102.
            Assert.Equal("102", Scalar("SELECT group_concat(CategoryID) FROM LanraVexNews_ModuleCategories WHERE ModuleID = 1"));
            Assert.Equal("201", Scalar("SELECT group_concat(GroupID) FROM LanraVexNews_ModuleFilterGroups WHERE ModuleID = 1"));
            Assert.Equal("2", Scalar("SELECT group_concat(UserID) FROM LanraVexNews_ModuleFilterAuthors WHERE ModuleID = 1"));

            browser = new Browser(site).Get("Default.aspx");
            Assert.True(IsChecked(browser, "EditSettings$phDinamicTreeView_c102"));
            // Sport stays unchecked on reload, so a ticked child does not tick its parent.
            Assert.False(IsChecked(browser, "EditSettings$phDinamicTreeView_c101"));
            Assert.True(IsChecked(browser, "EditSettings$phGroupsAndAuthorsTreeView_g201"));
            Assert.True(IsChecked(browser, "EditSettings$phGroupsAndAuthorsTreeView_a2"));

            // The catalog view binds the module to one of the portal's categories.
            browser.PostBack(browser.NameOf("ddlSelectArticleDisplayView"), new Dictionary<string, string> { { browser.NameOf("ddlSelectArticleDisplayView"), "CatalogView" } });
            browser.PostBack(browser.NameOf("cbBoundModuleToCategory"), new Dictionary<string, string> { { browser.NameOf("cbBoundModuleToCategory"), "on" } });
            Assert.Contains("<option value=\"102\">--Football</option>", List(browser, "ddlCatogoryBound"));
            Save(browser, new Dictionary<string, string> { { browser.NameOf("ddlCatogoryBound"), "103" } });
            // The bound category, Politics (103), is stored as a number in the module's JSON
            // settings.
            Assert.Contains("\"ModuleBoundToCategory\":103", Scalar("SELECT Settings FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1"));
            Assert.Contains("<option selected=\"selected\" value=\"103\">Politics</option>", List(new Browser(site).Get("Default.aspx"), "ddlCatogoryBound"));
        }

        [Fact]
        public void CustomFieldFilterIsAddedAndItsValuesSaved()
        {
            // Template 301 has two fields, Year (401) and Price (402). Module 1's filters are
            // cleared so the QueryRule reads find only this test's rows.
            Sql("INSERT OR IGNORE INTO LanraVexNews_CFTemplates (TemplateID, PortalID, TemplateType, Name) VALUES (301, 0, 0, 'Cars')",
                "INSERT OR IGNORE INTO LanraVexNews_CustomFields (CustomFieldID, TemplateID, Name, ControlType) VALUES (401, 301, 'Year', 3), (402, 301, 'Price', 4)",
                "DELETE FROM LanraVexNews_CFFilters WHERE ModuleID = 1");
            Browser browser = OpenNewModule("rblArticleSettingsSource");
            browser.PostBack(browser.NameOf("ddlFilterByCFTemplate"), new Dictionary<string, string> { { browser.NameOf("ddlFilterByCFTemplate"), "301" } });
            // The selected attribute is removed first, so the option matches whether or not Year
            // is preselected.
            Assert.Contains("<option value=\"401\">Year</option>", browser.Html.Replace("selected=\"selected\" ", ""));
            // The add button's script puts the chosen field into hfAddedFields, as the test does below.
            Assert.Matches("id=\"EditSettings_btnAddCFFilter\"[^>]*addTextToHidden\\(|addTextToHidden\\([^>]*id=\"EditSettings_btnAddCFFilter\"", browser.Html);
            // hfAddedFields lists the added field ids between dashes, as in -401- for one field.
            // After this postback the page renders filter inputs whose names start with 1_401_.
            browser.PostBack(browser.NameOf("btnAddCFFilter"), new Dictionary<string, string> { { browser.NameOf("ddlFilterByCustomField"), "401" }, { browser.NameOf("hfAddedFields"), "-401-" } }, true);
            Assert.Contains("name=\"EditSettings$1_401_ValueOneBox\"", browser.Html);
            // The stored rule is built in order from the first operator and value, the logical
            // operator, then the second operator and value, each operator prefixed with "x.".
            // GreaterThan 2000, AND, LessThan 2010 give "x.GreaterThan 2000 AND x.LessThan 2010".
            Save(browser, new Dictionary<string, string>
            {
                { browser.NameOf("cbFilterByCustomFields"), "on" },
                { "EditSettings$1_401_ValueOneComparisonOperator", "GreaterThan" }, { "EditSettings$1_401_ValueOneBox", "2000" },
                { "EditSettings$1_401_LogicalOperator", "AND" }, { "EditSettings$1_401_ValueTwoComparisonOperator", "LessThan" }, { "EditSettings$1_401_ValueTwoBox", "2010" }
            });
            Assert.Equal("x.GreaterThan 2000 AND x.LessThan 2010", Scalar("SELECT QueryRule FROM LanraVexNews_CFFilters WHERE ModuleID = 1 AND CustomFieldID = 401"));

            // A second field, added on the reopened page, comes before the saved one; both are saved.
            browser = new Browser(site).Get("Default.aspx");
            browser.PostBack(browser.NameOf("ddlFilterByCFTemplate"), new Dictionary<string, string> { { browser.NameOf("ddlFilterByCFTemplate"), "301" } });
            // -401-402- lists the saved field and the new one, so the rebuilt page keeps field
            // 401's inputs and adds inputs for 402.
            browser.PostBack(browser.NameOf("btnAddCFFilter"), new Dictionary<string, string> { { browser.NameOf("ddlFilterByCustomField"), "402" }, { browser.NameOf("hfAddedFields"), "-401-402-" } }, true);
            Assert.Contains("name=\"EditSettings$1_402_ValueOneBox\"", browser.Html);
            Save(browser, new Dictionary<string, string> { { "EditSettings$1_402_ValueOneComparisonOperator", "LessThan" }, { "EditSettings$1_402_ValueOneBox", "9.5" } });
            // With no logical operator or second value posted, the rule holds only its first part,
            // and 9.5 is kept as written.
            Assert.Equal("x.LessThan 9.5", Scalar("SELECT QueryRule FROM LanraVexNews_CFFilters WHERE ModuleID = 1 AND CustomFieldID = 402"));

            browser = new Browser(site).Get("Default.aspx");
            // Field 401's second value from the first save is still shown after 402 was saved, so
            // the second save left 401's filter intact.
            Assert.Contains("value=\"2010\" name=\"EditSettings$1_401_ValueTwoBox\"", browser.Html);
            // Newlines become spaces because . does not match them without Singleline. The
            // negative lookahead keeps the match inside the logical operator's own select, so a
            // selected AND in a later list cannot satisfy it.
            Assert.Matches("name=\"EditSettings\\$1_401_LogicalOperator\"(?:(?!</select>).)*selected=\"selected\" value=\"AND\"", browser.Html.Replace("\n", " "));
        }

        [Fact]
        public void ThemesComeFromTheThemeFoldersAndTheChoiceIsSaved()
        {
            // blue is the theme's address as the page lists it, while listView is its ListView
            // folder on disk under the site folder.
            string blue = "/DesktopModules/LanraVexNews/App_Themes/Portals/0/Blue";
            string listView = Path.Combine(site.SiteDir, "DesktopModules/LanraVexNews/App_Themes/Portals/0/Blue/ListView");
            // The theme gets one list view control with a .resx file beside it, and only the .ascx
            // may be offered.
            Directory.CreateDirectory(listView);
            File.WriteAllText(Path.Combine(listView, "ListGridViewBlue.ascx"), "<%@ Control Language=\"C#\" %>");
            File.WriteAllText(Path.Combine(listView, "ListGridViewBlue.ascx.resx"), "<root />");

            Browser browser = OpenNewModule("rblThemeSettingsSource");
            // The Default theme folder is labelled (host), and the folder under Portals/0 is
            // labelled (site).
            Assert.Contains("value=\"/DesktopModules/LanraVexNews/App_Themes/Default\">Default (host)</option>", browser.Html);
            Assert.Contains("value=\"" + blue + "\">Blue (site)</option>", browser.Html);
            Assert.Contains(">ListGridView.ascx</option>", browser.Html);

            // Choosing the Blue theme rebuilds the view list from that theme's ListView folder. It
            // then holds ListGridViewBlue.ascx, with neither ListGridView.ascx nor the resource
            // file.
            browser.PostBack(browser.NameOf("ddlArticleListTheme"), new Dictionary<string, string> { { browser.NameOf("ddlArticleListTheme"), blue } });
            Assert.Contains(">ListGridViewBlue.ascx</option>", browser.Html);
            Assert.DoesNotContain(">ListGridView.ascx</option>", browser.Html);
            Assert.DoesNotContain("ListGridViewBlue.ascx.resx", browser.Html);

            Save(browser);
            // The chosen theme is stored as TemplatesFolder in the module's JSON settings.
            Assert.Contains("\"TemplatesFolder\":\"" + blue + "\"", Scalar("SELECT Settings FROM LanraVexNews_ModuleSettings WHERE ModuleID = 1"));
            browser = new Browser(site).Get("Default.aspx");
            Assert.Contains("<option selected=\"selected\" value=\"" + blue + "\">Blue (site)</option>", browser.Html);
            // The saved view file is selected again on a fresh page, read back from storage.
            Assert.Contains("<option selected=\"selected\" value=\"ListGridViewBlue.ascx\">", browser.Html);
        }
    }
}
