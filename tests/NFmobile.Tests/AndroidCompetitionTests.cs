/*
 * Feeds get_Android_competition a saved Android results page as a string and checks what it reads.
 * It should take the total from the "N results" text, and each listed app's name, logo URL, rating
 * and ratings count, then work out the two averages. Each page-reading test runs twice: once on
 * lowercase markup with quoted attributes, and once on uppercase tags with unquoted attributes and
 * an extra attribute before src. The reading must therefore depend on neither form.
 */
using System.Globalization;

using Xunit;

namespace NFmobile.Tests
{
    public class AndroidCompetitionTests
    {
        /// <summary>
        /// The third app has no rating block, so it must read as rating 0 and count 0 and still
        /// count toward both averages.
        /// </summary>
        const string lowercasePage = "<div> 250 results</div><ul>\n"
            + "<li><img src=\"http://img/pe.png\"><a class=\"title\" href=\"pe\">Photo Editor Pro</a><div title=\"Rating: 4.2 stars\"></div><span class=\"snippet-reviews\">(1,234)</span></li>\n"
            + "<li><img src=\"http://img/pc.png\"><a class=\"title\" href=\"pc\">Photo Collage</a><div title=\"Rating: 3.8 stars\"></div><span class=\"snippet-reviews\">(68)</span></li>\n"
            + "<li><img src=\"http://img/pf.png\"><a class=\"title\" href=\"pf\">Photo Frames</a></li></ul>";

        const string uppercasePage = "<DIV> 250 results</DIV><UL>\n"
            + "<LI><IMG alt=logo src=\"http://img/pe.png\"><A class=title href=pe>Photo Editor Pro</A><DIV title=\"Rating: 4.2 stars\"></DIV><SPAN class=snippet-reviews>(1,234)</SPAN></LI>\n"
            + "<LI><IMG alt=logo src=\"http://img/pc.png\"><A class=title href=pc>Photo Collage</A><DIV title=\"Rating: 3.8 stars\"></DIV><SPAN class=snippet-reviews>(68)</SPAN></LI>\n"
            + "<LI><IMG alt=logo src=\"http://img/pf.png\"><A class=title href=pf>Photo Frames</A></LI></UL>";

        [Theory]
        [InlineData(lowercasePage)]
        [InlineData(uppercasePage)]
        public void ReadsTheResultsCountAndTheListedApps(string page)
        {
            Keyword k = new Keyword("photo", -1);
            k.get_Android_competition(page);

            Assert.Equal(250, k.Android_competition);
            Assert.Equal(new[] { "Photo Editor Pro", "Photo Collage", "Photo Frames" }, k.androidApps.ConvertAll(app => app.name));
            Assert.Equal(new[] { "http://img/pe.png", "http://img/pc.png", "http://img/pf.png" }, k.androidApps.ConvertAll(app => app.image));
            Assert.Equal(new[] { 4.2f, 3.8f, 0f }, k.androidApps.ConvertAll(app => app.rating));
            Assert.Equal(new[] { 1234, 68, 0 }, k.androidApps.ConvertAll(app => app.ratingsCount));
            // The unrated app stays in the divisor: (1234 + 68 + 0) / 3 = 434, and the rating is
            // (4.2 + 3.8 + 0) / 3.
            Assert.Equal(434, k.Android_avg_ratings_count);
            Assert.Equal(8.0 / 3, k.Android_avg_rating, 3);
        }

        [Theory]
        [InlineData(lowercasePage)]
        [InlineData(uppercasePage)]
        public void RatingsReadTheSameUnderACommaDecimalCulture(string page)
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal mark, so "4.2" gives 4.2 only if it is read
            // with the invariant culture. The finally block restores the culture for later tests
            // on this thread.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Keyword k = new Keyword("photo", -1);
                k.get_Android_competition(page);

                Assert.Equal(new[] { 4.2f, 3.8f, 0f }, k.androidApps.ConvertAll(app => app.rating));
                Assert.Equal(8.0 / 3, k.Android_avg_rating, 3);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        /// <summary>
        /// With no listed apps the averages must come out as zero rather than from a division by
        /// zero. The total comes only from the "N results" text, and is 0 when the page has none.
        /// </summary>
        [Theory]
        [InlineData("<p>No apps found.</p>", 0)]
        [InlineData("<div> 5 results</div><p>The list did not load.</p>", 5)]
        public void PageWithoutListedAppsGivesZeroAverages(string page, int competition)
        {
            Keyword k = new Keyword("photo", -1);
            k.get_Android_competition(page);

            Assert.Equal(competition, k.Android_competition);
            Assert.Equal(0, k.Android_avg_ratings_count);
            Assert.Equal(0, k.Android_avg_rating);
            Assert.Empty(k.androidApps);
        }
    }
}
