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

        [Fact]
        public void TheExamplePageAnswersOnLoopback()
        {
            var browser = new Browser(site).Get("Default.aspx");
            Assert.Contains("EditSettings.ascx", browser.Html);
        }
    }
}
