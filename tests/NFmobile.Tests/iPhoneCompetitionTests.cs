/*
 * Checks get_iPhone_competition against a one-shot local HTTP listener instead of the real
 * service. lookUp points WebRequest.DefaultWebProxy at that listener so the outgoing request lands
 * there. It serves a canned body in the service's JSON layout and returns the URL that was asked
 * for. The tests then check that URL, the total, the first ten apps read, the averages and
 * iPhoneDone.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

using Xunit;

namespace NFmobile.Tests
{
    /// <summary>
    /// Each lookup goes through WebRequest's proxy to a listener on 127.0.0.1 that answers in the
    /// iTunes Search service's layout.
    /// </summary>
    public class iPhoneCompetitionTests
    {
        static int freePort()
        {
            // Port 0 lets the system pick a free port, and the probe stops at once so the listener
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers the keyword's lookup with body and returns the URL that it asked for.
        /// </summary>
        static string lookUp(Keyword k, object country, string body)
        {
            int port = freePort();
            HttpListener listener = new HttpListener();
            // The * prefix lets the listener accept a proxy-form request whose URL names another
            // host.
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            // Serves exactly one request on another thread, because get_iPhone_competition blocks
            // its caller until the answer arrives. RawUrl holds the full absolute URL because the
            // request came through the proxy.
            Task<string> served = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return context.Request.RawUrl;
            });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            k.get_iPhone_competition(country);
            string asked = served.Result;
            listener.Close();
            return asked;
        }

        static string results(int count, string objects)
        {
            return "{\n \"resultCount\":" + count + ",\n \"results\": [\n" + objects + "]\n}\n";
        }

        [Fact]
        public void ReadsTenAppsInOrderAndAveragesThem()
        {
            string[] apps = new string[12];
            for (int i = 0; i < apps.Length; i++)
            {
                // The fourth app has no rating fields.
                string ratings = i == 3 ? "" : ", \"averageUserRating\":4.5, \"userRatingCount\":" + (i + 1) * 100;
                apps[i] = "{\"kind\":\"software\", \"artworkUrl60\":\"http://img/" + i + ".png\", \"trackName\":\"App " + i + "\"" + ratings + "}";
            }
            Keyword k = new Keyword("photo editor", -1);
            // The answer holds twelve objects and resultCount 12. The competition must come from
            // resultCount, and only the first ten objects are read. Country "*" adds no country
            // parameter.
            string asked = lookUp(k, "*", results(12, string.Join(",\n", apps)));

            Assert.Equal("http://itunes.apple.com/search?term=photo+editor&limit=500&media=software&entity=software&restrict=true", asked);
            Assert.True(k.iPhoneDone);
            Assert.Equal(12, k.iPhone_competition);
            Assert.Equal(10, k.iPhoneApps.Count);
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal("App " + i, k.iPhoneApps[i].name);
                Assert.Equal("http://img/" + i + ".png", k.iPhoneApps[i].image);
            }
            // App 3 has no rating fields, so it reads as 0 and 0 and still counts in the divisor
            // of 10.
            Assert.Equal(0, k.iPhoneApps[3].rating);
            Assert.Equal(0, k.iPhoneApps[3].ratingsCount);
            Assert.Equal(4.5f, k.iPhoneApps[4].rating);
            Assert.Equal(500, k.iPhoneApps[4].ratingsCount);
            // (100 + 200 + 300 + 500 + ... + 1000) / 10 and 9 * 4.5 / 10
            Assert.Equal(510, k.iPhone_avg_ratings_count);
            Assert.Equal(4.05, k.iPhone_avg_rating, 3);
        }

        [Fact]
        public void NamesAndRatingsReadAsSentUnderACommaDecimalCulture()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Keyword k = new Keyword("photo", -1);
                // The body is sent as UTF-8, so "Café" checks that the name is decoded as UTF-8.
                // Under de-DE, 4.5 checks that the rating is read with a point.
                lookUp(k, "*", results(1, "{\"artworkUrl60\":\"http://img/0.png\", \"trackName\":\"Café Photo\", \"averageUserRating\":4.5, \"userRatingCount\":7}"));

                Assert.Equal("Café Photo", k.iPhoneApps[0].name);
                Assert.Equal(4.5f, k.iPhoneApps[0].rating);
                Assert.Equal(4.5f, k.iPhone_avg_rating);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void CountryOtherThanStarReachesTheRequest()
        {
            Keyword k = new Keyword("photo", -1);
            string asked = lookUp(k, "gb", results(0, ""));

            Assert.EndsWith("&country=gb", asked);
        }

        [Theory]
        [InlineData(0, "")]
        [InlineData(1, "{\"kind\":\"software\", \"trackName\":\"No Artwork\"}")]
        public void NoAppsReadGiveZeroAverages(int count, string objects)
        {
            Keyword k = new Keyword("qwerty", -1);
            lookUp(k, "*", results(count, objects));

            Assert.True(k.iPhoneDone);
            Assert.Equal(count, k.iPhone_competition);
            Assert.Equal(0, k.iPhone_avg_ratings_count);
            Assert.Equal(0, k.iPhone_avg_rating);
            Assert.Empty(k.iPhoneApps);
        }

        [Fact]
        public void UnreachableServiceMarksTheLookupFailed()
        {
            // A free port with nothing listening makes the request fail. The lookup must then
            // leave iPhoneDone false and the figures at -1.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", freePort());
            Keyword k = new Keyword("photo", -1);
            k.get_iPhone_competition("*");

            Assert.False(k.iPhoneDone);
            Assert.Equal(-1, k.iPhone_competition);
            Assert.Equal(-1, k.iPhone_avg_ratings_count);
        }
    }
}
