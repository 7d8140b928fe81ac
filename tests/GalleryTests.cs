/*
 * Checks the gallery settings controllers and the detection of installed gallery and forum modules
 * against a freshly created test database. Settings are saved per portal or per portal and module,
 * and must come back only for that scope. Detection reads the module registration tables. For the
 * gallery it also looks for a folder beside the module's own folder under DesktopModules, so the
 * second test builds that tree in the temp directory.
 */
using System;
using System.IO;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews;
using EvriRen.Modules.LanraVexNews.SimpleForumIntegration;
using EvriRen.Modules.LanraVexnews.Library;
using Xunit;
using Chameleon = EvriRen.Modules.LanraVexnews.Library.ChameleonController;
using GravitySettings = EvriRen.Modules.LanraVexNews.Library.GravityGallerySettings;

namespace LanraVexNews.Tests
{
    public class GalleryTests
    {
        [Fact]
        public void EachKindsSettingsComeBackForTheirScopeOnly()
        {
            TestDatabase.Create();

            var chameleon = new Chameleon();
            // These portal-wide settings name no height reference, and they come back as a fixed
            // layout.
            chameleon.CalculateAndSaveSettings(new Chameleon.ChameleonSettings { PortalID = 0, MainImageWidth = 700, MainImageHeight = 400, Theme = "Off" });
            chameleon.CalculateAndSaveSettings(new Chameleon.ChameleonSettings
            {
                PortalID = 0, ModuleID = 1, MainImageWidth = 100, HeightReference = Chameleon.HeightReference.ResponsiveHeight,
                ResponsiveMainImageWidth = 900, ResponsiveMainImageHeight = 600, GalleryLightbox = GalleryLightboxType.none,
                ShowLinkToGravityGallery = true, GravityModuleTabId = 5, GravityModuleModuleId = 7
            });
            var fixedLayout = chameleon.GetSettings(0, null, null, false);
            // For the fixed layout the stored responsive size equals the main image size, 700 by
            // 400.
            Assert.Equal(new object[] { false, 700, 400, "Off" }, new object[] { fixedLayout.Responsive, fixedLayout.ResponsiveMainImageWidth, fixedLayout.ResponsiveMainImageHeight, fixedLayout.Theme });
            var fluid = chameleon.GetSettings(0, 1, null, false);
            // With ResponsiveHeight the layout is responsive and keeps its own 900 by 600, not the
            // main width of 100.
            Assert.Equal(new object[] { true, 900, 600, GalleryLightboxType.none, 7 }, new object[] { fluid.Responsive, fluid.ResponsiveMainImageWidth, fluid.ResponsiveMainImageHeight, fluid.GalleryLightbox, fluid.GravityModuleModuleId });
            // Module 2 has no row of its own, so with the final flag false nothing comes back.
            Assert.Null(chameleon.GetSettings(0, 2, null, false));
            // With the final flag true the portal row, with width 700, is returned instead.
            Assert.Equal(700, chameleon.GetSettings(0, 2, 9, true).MainImageWidth);

            var lightbox = new LightboxController();
            lightbox.InsertUpdateSettings(new LightboxController.LightboxSettings { PortalID = 0, ThumbWidth = 80, ThumbnailResizeMethod = LightboxResizeMethods.Shrink });
            lightbox.InsertUpdateSettings(new LightboxController.LightboxSettings { PortalID = 0, ThumbWidth = 90, Responsive = false });
            // The second save for portal 0 replaces the first: the width is 90 and the resize
            // method is Crop, not the Shrink saved earlier, so values are not merged.
            Assert.Equal(new object[] { 90, false, LightboxResizeMethods.Crop }, new object[] { lightbox.GetSettings(0).ThumbWidth, lightbox.GetSettings(0).Responsive, lightbox.GetSettings(0).ThumbnailResizeMethod });
            // This module lookup does not fall back to the portal row.
            Assert.Null(lightbox.GetSettings(0, 1));

            Assert.Null(GravityGalleryController.LoadSettings(0, 1));
            GravityGalleryController.InsertUpdateSettings(new GravitySettings { PortalID = 0, ModuleID = 1, Template = "Grid", GalleryLightbox = GalleryLightboxType.gravityGalleryLightbox });
            Assert.Equal("Grid", GravityGalleryController.LoadSettings(0, 1).Template);
            Assert.Equal(GalleryLightboxType.gravityGalleryLightbox, GravityGalleryController.LoadSettings(0, 1).GalleryLightbox);
            // Gravity settings saved for module 1 are not visible at portal scope.
            Assert.Null(GravityGalleryController.LoadSettings(0));

            new AudioGalleryController().InsertUpdateSettings(new AudioGalleryController.AudioGallerySettings { PortalID = 0, ModuleID = 1, GalleryTheme = "Dark", NumOfColumns = 3 });
            new VideoGalleryController().InsertUpdateSettings(new VideoGalleryController.VideoGallerySettings { PortalID = 0, GalleryTheme = "Light", ShowTitle = true });
            Assert.Equal(3, new AudioGalleryController().GetSettings(0, 1).NumOfColumns);
            // Audio was saved for a module and video for the portal, and each lookup in the other
            // scope returns null.
            Assert.Null(new AudioGalleryController().GetSettings(0));
            Assert.True(new VideoGalleryController().GetSettings(0).ShowTitle);
            Assert.Null(new VideoGalleryController().GetSettings(0, 1));
        }

        [Fact]
        public void GalleryIntegrationFollowsWhatIsInstalledAndNeverReportsAFullLicence()
        {
            TestDatabase.Create();
            // Builds temp/lvn-guid/Site/DesktopModules/LanraVexNews; the gallery folder is made
            // later as its sibling.
            string site = Path.Combine(Path.GetTempPath(), "lvn-" + Guid.NewGuid().ToString("N"), "Site", "DesktopModules");
            string modulePath = Path.Combine(site, "LanraVexNews");
            Directory.CreateDirectory(modulePath);
            // The detection call takes the module folder path in lower case.
            string probe = modulePath.ToLowerInvariant();

            Assert.False(GalleryDataAccess.CheckForGallery(0));
            // With nothing in the database or on disk, only the fourth flag is set.
            Assert.Equal(new[] { false, false, false, true }, GalleryDataAccess.isGalleryInstaledIsDemo(probe));
            // Without an installed gallery no default category is created, and null is returned.
            Assert.Null(GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(0));
            Assert.Empty(GravityGalleryDB.GetGravityGalleryInstances(0).Tables[0].Rows);

            // Registers gallery version 6.5.0 for portal 0, one module instance 8 on tab 1, and
            // one gallery instance in that module.
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT INTO DesktopModules (DesktopModuleID, ModuleName, Version) VALUES (5, 'SLCPhotoGallery', '6.5.0');" +
                "INSERT INTO PortalDesktopModules (PortalID, DesktopModuleID) VALUES (0, 5);" +
                "INSERT INTO Modules (ModuleID, TabID, PortalID, ModuleTitle, FriendlyName) VALUES (8, 1, 0, 'Photos', 'SLCPhotoGallery');" +
                "INSERT INTO Gallery_Instances (ModuleID, GalleryName, AccountOwner) VALUES (8, 'Album', 'admin');");
            // Database registration alone sets the third flag and clears the fourth.
            Assert.Equal(new[] { false, false, true, false }, GalleryDataAccess.isGalleryInstaledIsDemo(probe));
            Directory.CreateDirectory(Path.Combine(site, "SLCPhotoGallery"));
            // The gallery's folder beside the module folder adds the first flag.
            Assert.Equal(new[] { true, false, true, false }, GalleryDataAccess.isGalleryInstaledIsDemo(probe));
            Assert.True(GalleryDataAccess.CheckForGallery(0));
            // Version 6.5.0 is below the required 6.6.0.
            Assert.False(GalleryDataAccess.isGalleryVersionInstalled(0, 6, 6, 0));

            DataProvider.Instance().ExecuteNonQuery("UPDATE DesktopModules SET Version = '6.6.0' WHERE DesktopModuleID = 5");
            Assert.True(GalleryDataAccess.isGalleryVersionInstalled(0, 6, 6, 0));
            // After the version update only the first flag remains set.
            Assert.Equal(new[] { true, false, false, false }, GalleryDataAccess.isGalleryInstaledIsDemo(probe));

            int? category = GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(0);
            // A second call returns the same id and the category count stays 1, so the category is
            // created only once.
            Assert.Equal(category, GalleryDataAccess.GetOrCreateDefaultNewsGalleryCategoryID(0));
            Assert.Equal(1, DataAccess.GetGalleryCategories(0).Rows.Count);
            var instance = GravityGalleryDB.GetGravityGalleryInstances(0).Tables[0].Rows[0];
            // The instance list reports tab 1 and module 8 from the rows inserted above.
            Assert.Equal("1|8", instance["TabID"] + "|" + instance["ModuleID"]);
            // Two levels up from DesktopModules is the lvn-guid folder, which is removed with its
            // contents.
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(site)), true);
        }

        [Fact]
        public void InstalledForumIsNeverActivatedNorInAValidDemo()
        {
            TestDatabase.Create();
            Assert.False(SimpleForumCheck.IsSimpleForumInstalled(0).IsForumInstalled);

            DataProvider.Instance().ExecuteNonQuery(
                "INSERT INTO DesktopModules (DesktopModuleID, ModuleName, Version) VALUES (6, 'SimpleForum', '4.1.0');" +
                "INSERT INTO PortalDesktopModules (PortalID, DesktopModuleID) VALUES (0, 6);");
            // Registering the forum for portal 0 is enough for it to count as installed, and the
            // first version part reads 4.
            SimpleForumInstallInfo forum = SimpleForumCheck.IsSimpleForumInstalled(0);
            Assert.True(forum.IsForumInstalled);
            Assert.Equal(4, forum.versionField[0]);
            // Nothing here activates the forum or supplies a valid demo.
            Assert.False(forum.IsForumActivated || (forum.IsDemo && forum.IsDemoValid));
        }
    }
}
