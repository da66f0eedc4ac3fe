/*
 * Tests that drive the running site over HTTP as a visitor would, through Site, and read back
 * pages, final URLs or JSON. Each test makes its own users and problem texts from fresh Guids, so
 * tests need no order and do not see each other's rows. Where the page alone cannot show a result,
 * Sql checks the site's SQLite file directly. The cascade and attribute tests expect fixed seeded
 * rows, so they hold only against a database seeded with that data.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

namespace NDV.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task RegisteringShowsTheNewUserOnIndex()
        {
            var site = new Site();
            await site.Register("Ayesha");
            Assert.Contains("Welcome, Ayesha Khan", await site.Get("/Home/Index"));
        }

        [Fact]
        public async Task UserExistAnswersTrueOnlyForARegisteredAddress()
        {
            var site = new Site();
            string email = await site.Register("Bilal");
            Assert.Equal("true", await site.Get("/Home/UserExist?n=" + email));
            Assert.Equal("false", await site.Get("/Home/UserExist?n=other-" + email));
        }

        [Fact]
        public async Task SignInLandsOnIndexWithTheRightPasswordAndOnErrorPageWithAWrongOne()
        {
            // The user registers with one Site and signs in with another, so the sign-in starts
            // without the registration's cookies.
            string email = await new Site().Register("Hina", "right");
            var (page, url) = await new Site().Post("/Home/UserLogin", "lem", email, "lps", "right");
            Assert.Equal("/Home/Index", url);
            Assert.Contains("Welcome, Hina Khan", page);
            Assert.Equal("/Home/ErrorPage", (await new Site().Post("/Home/UserLogin", "lem", email, "lps", "wrong")).Url);
            // The stored password must differ from the one typed.
            Assert.NotEqual("right", Sql("SELECT Password FROM User_Info WHERE Email = '" + email + "'"));
        }

        [Fact]
        public async Task AVisitorWhoIsNotSignedInIsSentToHomePageFromIndexAndWhenPostingAProblem()
        {
            var site = new Site();
            await site.Get("/Home/HomePage");
            // The sign-in field lem in the answer shows the visitor was shown the home page.
            Assert.Contains("name=\"lem\"", await site.Get("/Home/Index"));
            string problem = "An anonymous problem " + Guid.NewGuid();
            Assert.Contains("name=\"lem\"", (await site.Post("/Home/saveProblemPost", "msg1", problem)).Page);
            // A count of 0 proves the problem posted without signing in was never stored.
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM Problem_Post WHERE Problem = '" + problem + "'"));
        }

        [Fact]
        public async Task APostedProblemShowsInThePostersListAndInEveryonesButNotInAnotherUsersList()
        {
            var poster = new Site();
            await poster.Register("Imran");
            string problem = "No clean water " + Guid.NewGuid();
            var (page, _) = await poster.Post("/Home/saveProblemPost", "msg1", problem);
            // The answer to the post is the Index page, so both lists can be read from it without
            // another request.
            Assert.Contains(problem, List(page, "mine"));
            Assert.Contains(problem, List(page, "all"));

            var other = new Site();
            await other.Register("Zara");
            page = await other.Get("/Home/Index");
            Assert.DoesNotContain(problem, List(page, "mine"));
            Assert.Contains(problem, List(page, "all"));
        }

        /// <summary>
        /// The text from the list's opening tag up to the first closing &lt;/ul&gt; after it. A
        /// nested list would cut this short. If the list is missing, start is -1 and IndexOf
        /// throws, which fails the test.
        /// </summary>
        static string List(string page, string id)
        {
            int start = page.IndexOf("<ul id=\"" + id + "\">");
            return page.Substring(start, page.IndexOf("</ul>", start) - start);
        }

        [Fact]
        public async Task AContactMessageIsStored()
        {
            string message = "Please add Quetta " + Guid.NewGuid();
            var site = new Site();
            await site.Register("Omar");
            // The contact form carries its own name and e-mail, and these are the values expected
            // back, not the registered ones.
            await site.Post("/Home/SaveMessages", "un", "Omar", "em", "omar@example.pk", "ph", "0300", "msg", message);
            // The SQL joins the two columns with a comma, so sqlite3 prints one value and no
            // column separator.
            Assert.Equal("Omar,omar@example.pk", Sql("SELECT Username || ',' || Email FROM UserMessage WHERE Message = '" + message + "'"));
        }

        /// <summary>Runs one query on the site's database with sqlite3 and returns what it prints.</summary>
        static string Sql(string query)
        {
            // sqlite3 takes the database path from NDV_DB and the query as separate arguments and
            // prints each row on its own line. Trim drops the final newline.
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Environment.GetEnvironmentVariable("NDV_DB"), query }) { RedirectStandardOutput = true });
            return sqlite.StandardOutput.ReadToEnd().Trim();
        }

        [Fact]
        public async Task EachCascadeStepReturnsTheSeededChildrenWithTheirIds()
        {
            var site = new Site();
            // n1 holds the child names and n2 their ids in the same order, for example Lahore with
            // id 1 and Rawalpindi with id 2 under province 1.
            Assert.Equal("{\"n1\":[\"Lahore\",\"Rawalpindi\"],\"n2\":[1,2]}", (await site.Post("/Home/provinceToDistrict", "Province_ID", "1")).Page);
            Assert.Equal("{\"n1\":[\"Lahore City\",\"Lahore Cantonment\"],\"n2\":[1,2]}", (await site.Post("/Home/districtToTehsil", "District_ID", "1")).Page);
            Assert.Equal("{\"n1\":[\"Ravi Town\",\"Gulberg Town\",\"Data Gunj Bakhsh Town\"],\"n2\":[1,2,3]}", (await site.Post("/Home/tehsilToTown", "Tehsil_ID", "1")).Page);
            Assert.Equal("{\"n1\":[\"Shahdara\",\"Badami Bagh\"],\"n2\":[1,2]}", (await site.Post("/Home/townToUC", "Town_ID", "1")).Page);
        }

        [Fact]
        public async Task ChangeAttributeReturnsTheYearsWithEachYearsNamesAndValues()
        {
            // The first array lists the years. After it comes one names array and one values array
            // per year in that order, so 2007 pairs Urban with 35 and Rural with 65.
            Assert.Equal("[[\"2007\",\"2008\",\"2009\"],[\"Urban\",\"Rural\"],[35,65],[\"Urban\",\"Rural\"],[36,64],[\"Urban\",\"Rural\"],[37,63]]",
                (await new Site().Post("/Home/changeAttribute", "Attribute_ID", "2")).Page);
        }
    }
}
