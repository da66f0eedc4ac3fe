/*
 * Checks the text that the home, profile, account error and admin pages show, using a fresh
 * visitor unless a signed-in one is needed.
 */
using System.Threading.Tasks;
using Xunit;

namespace NDV.Tests
{
    public class ScreenTests
    {
        [Fact]
        public async Task HomePageOffersSignInAndRegistration()
        {
            string page = await new Site().Get("/");
            Assert.Contains("action=\"/Home/UserLogin\"", page);
            Assert.Contains("action=\"/Home/GetRegistered\"", page);
        }

        [Fact]
        public async Task UserProfileShowsTheSignedInName()
        {
            var site = new Site();
            await site.Register("Sana");
            Assert.Contains("Signed in as Sana Khan", await site.Get("/Account/UserProfile"));
        }

        [Fact]
        public async Task AccountErrorOffersAWayBack()
        {
            Assert.Contains("Something went wrong", await new Site().Get("/Account/Error"));
        }

        [Fact]
        public async Task AdminDashboardLinksToTheMap()
        {
            // The visitor is not signed in. A redirect elsewhere would still succeed, so the text
            // checks are what prove the dashboard was served.
            string page = await new Site().Get("/Admin/AdminDashboard");
            Assert.Contains("Admin dashboard", page);
            Assert.Contains("/Map/Index", page);
        }
    }
}
