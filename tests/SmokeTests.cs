using Xunit;
using DotNetNuke.Entities.Users;
namespace LanraVexNews.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Admin()
        {
            TestDatabase.Create();
            Assert.Equal("admin", UserController.GetUserByName(0, "ADMIN").Username);
            Assert.True(UserController.GetUserByName(0, "admin").IsInRole("Administrators"));
        }
    }
}
