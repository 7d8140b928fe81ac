/*
 * Checks SettingsController and SettingsDB against a fresh database in each test, with no running
 * site. Reads with nothing stored give null. Portal and module rows read back the same as they
 * were saved and stay apart by id. The portal sharing list comes back sorted, is replaced by a
 * second save, and is emptied by delete.
 */
using System;
using System.Collections.Generic;
using EvriRen.Modules.LanraVexNews;
using EvriRen.Modules.LanraVexnews.Library;
using Newtonsoft.Json;
using Xunit;

namespace LanraVexNews.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void NothingStored_GivesNull()
        {
            TestDatabase.Create();
            var controller = new SettingsController();

            // Each read variant gives null rather than a default object while the tables are
            // empty.
            Assert.Null(controller.GetPortalSettings(0));
            Assert.Null(controller.GetPortalSettings(0, false));
            Assert.Null(controller.GetModuleSettings(new SettingsController.NewsPortalSettings(), 1, false));
            Assert.False(DataAccess.CheckForSettingsData(8));
        }

        [Fact]
        public void PortalAndModuleSettings_ReadBackUnchanged_AndStayApart()
        {
            TestDatabase.Create();
            var controller = new SettingsController();

            var portal = new SettingsController.NewsPortalSettings();
            portal.PortalID = 0;
            portal.NumberOfPosts = 25;
            portal.TemplatesFolder = "Portal";
            // A UTC value, so the later Kind check shows the stored time comes back as UTC.
            portal.PublishDateValue = new DateTime(2024, 3, 5, 14, 30, 0, DateTimeKind.Utc);
            portal.RestrictionByDateRange = 30;
            portal.TextEditorType = TextEditorType.ExtendedTextBox;
            portal.GoogleAPIKey = "key";
            portal.InsertUpdateNewsPortalSettings(portal);

            // The row written is the argument's, not the receiver's.
            var module = new SettingsController.NewsModuleSettings();
            module.ModuleID = 1;
            module.NumberOfPosts = 7;
            module.TemplatesFolder = "Module";
            module.GalleryCategoryID = 4;
            module.ThemePMSource = false;
            // The receiver is a different, empty object, so a passing read-back proves the
            // argument's values were written.
            new SettingsController.NewsModuleSettings().InsertUpdateNewsModuleSettings(module);

            var readPortal = controller.GetPortalSettings(0, false);
            var readModule = controller.GetModuleSettings(readPortal, 1, false);
            // Comparing serialized JSON checks every public property in one assert.
            Assert.Equal(JsonConvert.SerializeObject(portal), JsonConvert.SerializeObject(readPortal));
            Assert.Equal(JsonConvert.SerializeObject(module), JsonConvert.SerializeObject(readModule));
            Assert.Equal(DateTimeKind.Utc, readPortal.PublishDateValue.Value.Kind);

            // A second save replaces the row; the other scope keeps its own values.
            module.NumberOfPosts = 8;
            module.InsertUpdateNewsModuleSettings(module);
            Assert.Equal(8, controller.GetModuleSettings(readPortal, 1).NumberOfPosts);
            Assert.Equal(25, controller.GetPortalSettings(0).NumberOfPosts);
            // No row for portal 1 or module 0, so both reads give null.
            Assert.Null(controller.GetPortalSettings(1));
            Assert.Null(controller.GetModuleSettings(readPortal, 0));
        }

        [Fact]
        public void PortalSharingList_RoundTrip()
        {
            TestDatabase.Create();

            // Ids 3 and 2 come back as 2 and 3, in ascending order.
            SettingsDB.InsertUpdatePortalSharingModuleSettings(0, 1, new List<int> { 3, 2 });
            Assert.Equal(new List<int> { 2, 3 }, SettingsDB.GetPortalSharingIdList(0, 1));

            // The second save replaces the list rather than adding to it.
            SettingsDB.InsertUpdatePortalSharingModuleSettings(0, 1, new List<int> { 5 });
            Assert.Equal(new List<int> { 5 }, SettingsDB.GetPortalSharingIdList(0, 1));

            SettingsDB.DeletePortalSharingModuleSettings(1);
            // After the delete, the read gives an empty list, not null.
            Assert.Empty(SettingsDB.GetPortalSharingIdList(0, 1));
        }
    }
}
