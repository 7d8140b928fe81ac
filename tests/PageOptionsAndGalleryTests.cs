/*
 * Drives the module's settings page through a Browser over a SiteFixture shared by the "site"
 * collection, posting control values back and reading the returned HTML. Visibility is judged only
 * by whether an element id is present in the markup, and radio choices by which input carries
 * checked. Because the site and database are shared, tests that add registration rows, folders or
 * a renamed table undo them in finally blocks. OpenWithModuleSource runs first in each test to
 * move the section under test onto module-level values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LanraVexNews.Tests
{
    /// <summary>Dependent options, gallery display settings and forum comments, through the page.</summary>
    [Collection("site")]
    public class PageOptionsAndGalleryTests
    {
        private readonly SiteFixture site;

        public PageOptionsAndGalleryTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PublishDateTypeShowsTheDateAndTimeItNeeds()
        {
            // The publish-date controls are reached after switching the section listed as
            // rblImageInPostSettingsSource to module values.
            Browser browser = OpenWithModuleSource("rblImageInPostSettingsSource");

            browser.PostBack("EditSettings$ddlPublishDateSettings", new Dictionary<string, string> { { "EditSettings$ddlPublishDateSettings", "1" } });
            // Publish-date type 1 renders both the date panel and the time panel.
            Assert.True(Shown(browser, "pnlDesiredPublishDate") && Shown(browser, "pnlDesiredPublishTime"));

            browser.PostBack("EditSettings$ddlPublishDateSettings", new Dictionary<string, string> { { "EditSettings$ddlPublishDateSettings", "0" } });
            // Type 0 renders neither panel.
            Assert.False(Shown(browser, "pnlDesiredPublishDate") || Shown(browser, "pnlDesiredPublishTime"));
        }

        [Fact]
        public void ChosenGalleryKindShowsItsOptionsIsSavedAndLoadsAgain()
        {
            string galleryFolder = Path.Combine(site.SiteDir, "DesktopModules", "SLCPhotoGallery");
            // Registering gallery 6.6.0 for portal 0 and creating its folder makes the gallery
            // count as installed, as in GalleryTests.
            site.Database.ExecuteNonQuery(
                "INSERT INTO DesktopModules (DesktopModuleID, ModuleName, Version) VALUES (90, 'SLCPhotoGallery', '6.6.0');" +
                "INSERT INTO PortalDesktopModules (PortalID, DesktopModuleID) VALUES (0, 90);");
            Directory.CreateDirectory(galleryFolder);
            try
            {
                Browser browser = OpenWithModuleSource("rblLanraVexGalleyIntegrationSettingsSource");
                // Choosing GalleryFull renders the lightbox options and not the chameleon ones.
                browser.PostBack("EditSettings$ddlGalleryDisplayType", new Dictionary<string, string> { { "EditSettings$ddlGalleryDisplayType", "GalleryFull" } });
                Assert.True(Shown(browser, "pnlLightboxGallery"));
                Assert.False(Shown(browser, "pnlChameleonGallery"));

                browser.PostBack("EditSettings$btnSaveSettings", new Dictionary<string, string>
                {
                    { "EditSettings$cbEnableGalleryIntegraton", "on" },
                    { "EditSettings$tbGalleryThumbWidth", "123" },
                    { "EditSettings$rblFixedResponsiveLayoutTypeSelect", "fixed" }
                });

                // A new Browser carries no postback state, so the values shown come from what was
                // saved.
                Browser reopened = new Browser(site).Get("Default.aspx");
                Assert.Matches("<option selected=\"selected\" value=\"GalleryFull\">", reopened.Html);
                Assert.True(Shown(reopened, "pnlLightboxGallery"));
                // The pattern expects value before name inside the input tag, so it depends on the
                // order of the rendered attributes.
                Assert.Matches("<input [^>]*value=\"123\" name=\"EditSettings\\$tbGalleryThumbWidth\"", reopened.Html);
                Assert.Equal("fixed", Checked(reopened, "rblFixedResponsiveLayoutTypeSelect"));

                // Gallery settings that cannot be stored make the save say so, and the error is logged.
                site.Database.ExecuteNonQuery("ALTER TABLE LanraVexNews_GallerySettings RENAME TO GallerySettingsAway");
                try { reopened.PostBack("EditSettings$btnSaveSettings"); }
                finally { site.Database.ExecuteNonQuery("ALTER TABLE GallerySettingsAway RENAME TO LanraVexNews_GallerySettings"); }
                Assert.Contains("Some of the settings could not be saved", reopened.Html);
                // The delete's row count shows exactly one log entry with that message, and
                // removing it leaves the shared log as it was.
                Assert.Equal(1, site.Database.ExecuteNonQuery("DELETE FROM LanraVexNews_Log WHERE Message = 'Saving lightbox gallery settings'"));
            }
            finally
            {
                site.Database.ExecuteNonQuery("DELETE FROM PortalDesktopModules WHERE DesktopModuleID = 90; DELETE FROM DesktopModules WHERE DesktopModuleID = 90;");
                // A non-recursive delete is enough because the test put nothing inside the folder.
                Directory.Delete(galleryFolder);
            }
        }

        [Fact]
        public void ForumCommentSourceStaysOffWhileTheForumIsNotActivated()
        {
            // The forum is registered and placed on a page as module 91, but it is not activated.
            site.Database.ExecuteNonQuery(
                "INSERT INTO DesktopModules (DesktopModuleID, ModuleName, Version) VALUES (91, 'SimpleForum', '4.1.0');" +
                "INSERT INTO PortalDesktopModules (PortalID, DesktopModuleID) VALUES (0, 91);" +
                "INSERT INTO Modules (ModuleID, TabID, PortalID, ModuleTitle, FriendlyName) VALUES (91, 1, 0, 'Forum', 'SimpleForum');");
            try
            {
                Browser browser = OpenWithModuleSource("rblCommentSettingsSource");
                browser.PostBack("EditSettings$rblCommentsSettings", new Dictionary<string, string> { { "EditSettings$rblCommentsSettings", "fbcomments" } });

                // The first comment source stays selectable while the fourth is rendered disabled.
                Assert.DoesNotContain("disabled=", Item(browser, "rblCommensSource_0"));
                Assert.Contains("disabled=", Item(browser, "rblCommensSource_3"));
                // The forum instance list used to open topic details renders with no options.
                Assert.DoesNotMatch("<select [^>]*id=\"EditSettings_ddlSimpleForumDefaultModuleInstanceToOpenTopicDetails\">\\s*<option", browser.Html);
            }
            finally
            {
                site.Database.ExecuteNonQuery("DELETE FROM Modules WHERE ModuleID = 91; DELETE FROM PortalDesktopModules WHERE DesktopModuleID = 91; DELETE FROM DesktopModules WHERE DesktopModuleID = 91;");
            }
        }

        /// <summary>
        /// Opens the page; a section that follows the portal is locked in module mode, so the user
        /// first switches it to this module's values when the page offers that.
        /// </summary>
        private Browser OpenWithModuleSource(string sourceList)
        {
            Browser browser = new Browser(site).Get("Default.aspx");
            // The list's second item, with suffix _1, is the module-values choice that is posted
            // as "1" below.
            string moduleItem = Item(browser, sourceList + "_1");
            // Posts only when that item is enabled and not already checked; a missing item is an
            // empty string and is posted too.
            if (!moduleItem.Contains("disabled=") && !moduleItem.Contains("checked="))
            {
                browser.PostBack("EditSettings$" + sourceList, new Dictionary<string, string> { { "EditSettings$" + sourceList, "1" } });
            }
            return browser;
        }

        private static string Item(Browser browser, string id)
        {
            // Returns the whole input tag, or an empty string when no tag has that id.
            return Regex.Match(browser.Html, "<input [^>]*id=\"EditSettings_" + id + "\"[^>]*>").Value;
        }

        private static bool Shown(Browser browser, string id)
        {
            return browser.Html.Contains("id=\"EditSettings_" + id + "\"");
        }

        private static string Checked(Browser browser, string list)
        {
            // Scans every input of the radio list by name and returns the value of the checked
            // one, or null when none is checked.
            foreach (Match m in Regex.Matches(browser.Html, "<input [^>]*name=\"EditSettings\\$" + list + "\"[^>]*>"))
            {
                if (m.Value.Contains("checked=")) return Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
            }
            return null;
        }
    }
}
