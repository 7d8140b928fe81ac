using System;
using Xunit;

namespace LanraVexNews.Tests
{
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
            Assert.Equal(0L, Convert.ToInt64(site.Database.ExecuteScalar("SELECT COUNT(*) FROM LanraVexNews_Log")));
        }

        [Fact]
        public void OpenTheSettingsPage()
        {
            var browser = new Browser(site).Get("Default.aspx");
            Assert.Equal(200, (int)browser.Response.StatusCode);
            Assert.Contains("id=\"EditSettings_rblSettingsMode\"", browser.Html);
            AssertNothingLogged();
        }
    }
}
