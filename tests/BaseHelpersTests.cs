/*
 * Checks three helpers without a database: admin page URLs built from tab, module, control key and
 * optional query parts; conversion between delimited text and integer id lists; and the check that
 * decides whether webp icons may be used. The webp check runs against files in a throwaway temp
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvriRen.Modules.LanraVexNews.FrameworkHelpers;
using EvriRen.Modules.LanraVexNews.LinkManager;
using EvriRen.Modules.LanraVexnews.Library;
using Xunit;

namespace LanraVexNews.Tests
{
    public class BaseHelpersTests
    {
        [Fact]
        public void AdminUrlsCarryModuleNoSkinSwitchAndQueryParts()
        {
            // Outside a web server the application's virtual path is not known; the site root is "/".
            AppDomain.CurrentDomain.SetData(".appVPath", "/");

            // The general-settings constant yields ctl=GeneralSettings, and without the pop-up
            // flag no popUp part is added.
            Assert.Equal("/Default.aspx?tabid=5&ctl=GeneralSettings&mid=7",
                UrlResolve.GetUrl(5, 7, WebEdit.UseGeneralSettingsAll, false));
            // Empty and null query parts are dropped; the rest follow popUp=true in list order,
            // already escaped as given.
            Assert.Equal("/Default.aspx?tabid=5&ctl=Edit&mid=7&popUp=true&id=a%20b&templateid=c",
                UrlResolve.GetUrl(5, 7, "Edit", true, new List<string> { "id=a%20b", "", null, "templateid=c" }));
            Assert.Equal("/Default.aspx?tabid=5&ctl=Activate&mid=7&popUp=true&GeneralSettings",
                UrlResolve.GetActivateUrl(5, 7, true, new List<string> { WebEdit.UseGeneralSettingsAll }));
        }

        [Fact]
        public void IdListsSkipBlanksAndTextAndAcceptNull()
        {
            // Traced: "3,, x,7 ,12," splits into 3, empty, x, "7 ", 12 and empty; the blanks and x
            // are skipped, so 3, 7 and 12 remain.
            Assert.Equal(new List<int> { 3, 7, 12 }, StringHelpers.ToList("3,, x,7 ,12,", ','));
            Assert.Empty(StringHelpers.ToList(null, ','));
            Assert.Equal("3-7", StringHelpers.ToString(new List<int> { 3, 7 }, '-'));
            Assert.Equal(string.Empty, StringHelpers.ToString(null, ','));
            // Joining with a separator and splitting on the same one gives back the ids in order.
            Assert.Equal(new List<int> { 3, 7 }, StringHelpers.ToList(StringHelpers.ToString(new List<int> { 3, 7 }, '-'), '-'));
        }

        [Fact]
        public void WebpIsOfferedOnlyWithProbeImageAndReadableTextFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lvn-webp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string image = Path.Combine(dir, "webp.png");
            string text = Path.Combine(dir, "IconVersions.txt");
            string imageUrl = new Uri(image).AbsoluteUri;
            try
            {
                File.WriteAllText(text, "1");
                // The text file alone is not enough while the image is absent, and a zero-byte
                // image fails as well.
                Assert.False(FileHelper.CheckWebpImage(imageUrl, text));
                File.WriteAllBytes(image, new byte[0]);
                Assert.False(FileHelper.CheckWebpImage(imageUrl, text));
                File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
                // Only a non-empty image together with an existing text file passes.
                Assert.True(FileHelper.CheckWebpImage(imageUrl, text));
                Assert.False(FileHelper.CheckWebpImage(imageUrl, Path.Combine(dir, "missing.txt")));
                Assert.False(FileHelper.CheckWebpImage("no address", text));
                // An http address is only resolved inside the running site.
                Assert.False(FileHelper.CheckWebpImage("http://localhost/DesktopModules/webp.png", text));
            }
            finally
            {
                // The recursive delete in finally removes the folder even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
