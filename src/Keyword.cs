/*
 * Measures how crowded a search term is in two app stores by counting search results and averaging
 * the ratings of the top listings. get_iPhone_competition downloads the search response itself and
 * reads it with regular expressions rather than a JSON parser. get_Android_competition is handed
 * an already fetched results page as HTML. Each method fills its own platform's result count, its
 * app list and two averages taken over at most ten listings. Measurements start at -1 so a caller
 * can tell an unmeasured value from a measured zero. Neither method clears its app list, so a
 * second call on the same object appends more listings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

using Newtonsoft.Json;

using System.Net;

namespace NFmobile
{
    class Keyword
    {
        public string keyword;
        public long monthly_searches;
        /// <summary>
        /// Total results the store reported, not the number of listings read.
        /// </summary>
        public int iPhone_competition;
        public int Android_competition;
        /// <summary>
        /// Mean ratings count over the listings read, rounded to an integer.
        /// </summary>
        public int iPhone_avg_ratings_count;
        public int Android_avg_ratings_count;
        public float iPhone_avg_rating;
        public float Android_avg_rating;

        /// <summary>
        /// Start at -1; neither competition method in this class sets them.
        /// </summary>
        public int AndroidDifficulty = -1;
        public int iPhoneDifficulty = -1;

        public List<App> androidApps;
        public List<App> iPhoneApps;

        /// <summary>
        /// Set to true once an iPhone response has been read, with or without results; it stays
        /// false when the request throws a WebException before that point.
        /// </summary>
        public bool iPhoneDone;

        /// <summary>
        /// Every measurement, monthly_searches included, starts at -1, meaning not yet measured.
        /// </summary>
        public Keyword()
        {
            keyword = "";
            monthly_searches = -1;
            iPhone_competition = -1;
            Android_competition = -1;
            iPhone_avg_ratings_count = -1;
            Android_avg_ratings_count = -1;
            iPhone_avg_rating = -1;
            Android_avg_rating = -1;

            androidApps = new List<App>();
            iPhoneApps = new List<App>();

            iPhoneDone = false;
        }

        /// <summary>
        /// Same start state as the parameterless constructor, but with the term and its search
        /// volume supplied.
        /// </summary>
        public Keyword(string keyword, long monthly_searches)
        {
            this.keyword = keyword;
            this.monthly_searches = monthly_searches;
            iPhone_competition = -1;
            Android_competition = -1;
            iPhone_avg_ratings_count = -1;
            Android_avg_ratings_count = -1;
            iPhone_avg_rating = -1;
            Android_avg_rating = -1;

            androidApps = new List<App>();
            iPhoneApps = new List<App>();

            iPhoneDone = false;
        }

        /// <summary>
        /// country is turned into text with ToString and appended to the query as is.
        /// </summary>
        public void get_iPhone_competition(Object country)
        {
            // The term is escaped, with each space as a plus. The country "*" means no country
            // filter.
            string API_URL = "http://itunes.apple.com/search?term="+Uri.EscapeDataString(this.keyword).Replace("%20", "+")+"&limit=500&media=software&entity=software&restrict=true";
            if (country.ToString() != "*")
            {
                API_URL = API_URL + "&country=" + country;
            }
            
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(API_URL);
            // The timeout is 5000 milliseconds; a timed-out request raises a WebException, which
            // the catch below handles.
            request.Timeout = 5000;

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response != null)
                {
                    using (StreamReader file = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                    {
                        string HTML = file.ReadToEnd().Replace("\n", "").Replace("\r", ""); //remove all linebreaks to make regex easier

                        //initialize regex
                        Match ITunesResultCount = Regex.Match(HTML, "\"resultCount\":(.*?),");
                        // If resultCount is absent, iPhone_competition keeps whatever value it had
                        // and both averages are set to 0.
                        if (ITunesResultCount.Success)
                        {
                            // The lazy group takes everything between the colon and the next
                            // comma, so "resultCount":50, gives 50.
                            this.iPhone_competition = int.Parse(ITunesResultCount.Groups[1].Value);

                            if (this.iPhone_competition > 0)
                            {
                                // Group 1 is the artwork address, group 3 the track name, and
                                // group 4 the text up to the next closing brace, which is searched
                                // for rating fields.
                                Match iPhone = Regex.Match(HTML, "artworkUrl60\":\"([^\"]*)\"(.*?)trackName\":\"([^\"]*)\"(.*?)\\}");
                                int i = 0;
                                this.iPhone_avg_ratings_count = 0;
                                int totalCount = 0;
                                float totalRating = 0;
                                while (iPhone.Success)
                                {
                                    App app = new App();
                                    app.image = iPhone.Groups[1].Value;
                                    app.name = iPhone.Groups[3].Value;
                                    string extras = iPhone.Groups[4].ToString();

                                    // The rating must be followed by a comma, exactly one
                                    // whitespace character and userRatingCount. Otherwise the app
                                    // is stored with 0 and 0, and those zeros still count toward
                                    // both averages.
                                    Match extrasMatch = Regex.Match(extras, "averageUserRating\":([^,]*),\\s\"userRatingCount\":(\\d+)");
                                    if (extrasMatch.Success)
                                    {
                                        // The service writes a decimal point whatever this
                                        // machine's culture.
                                        app.rating = float.Parse(extrasMatch.Groups[1].Value, CultureInfo.InvariantCulture);
                                        app.ratingsCount = int.Parse(extrasMatch.Groups[2].Value);
                                    }else{
                                        app.rating = 0;
                                        app.ratingsCount = 0;
                                    }

                                    this.iPhoneApps.Add(app);

                                    // Example: counts 10, 20 and 31 with ratings 4, 3 and 5 give
                                    // an average count of 61/3, rounded to 20, and an average
                                    // rating of 4.
                                    totalRating += app.rating;
                                    totalCount += app.ratingsCount;

                                    i++;

                                    // Reading stops after ten listings, so iPhoneApps gains at
                                    // most ten per call even though the URL asks for up to 500.
                                    if (i >= 10)
                                    {
                                        break;
                                    }
                                    iPhone = iPhone.NextMatch();
                                }

                                // Averages cover only the matches actually read, at most ten, not
                                // iPhone_competition. If resultCount was positive but the pattern
                                // never matched, i stays 0 and both averages are 0.
                                this.iPhone_avg_ratings_count = i == 0 ? 0 : (int) Math.Round((float) totalCount / i);
                                this.iPhone_avg_rating = i == 0 ? 0 : totalRating / i;
                            }
                            else
                            {
                                this.iPhone_avg_ratings_count = 0;
                                this.iPhone_avg_rating = 0;
                            }

                        }
                        else
                        {
                            this.iPhone_avg_ratings_count = 0;
                            this.iPhone_avg_rating = 0;


                        }
                        this.iPhoneDone = true;
                    }
                }
            }
            catch (WebException)
            {
                this.iPhone_competition = -1;
                this.iPhone_avg_ratings_count = -1;
            }
        }


        /// <summary>
        /// HTML is the text of a store results page that was fetched elsewhere; nothing is
        /// downloaded here.
        /// </summary>
        public void get_Android_competition(string HTML)
        {
            HTML = HTML.Replace("\n", "").Replace("\r", ""); //remove all linebreaks to make regex easier

            //initialize regex
            Match androidResultCount = Regex.Match(HTML, "\\s([\\d]+)\\sresults");

            //if result count string was found
            if (androidResultCount.Success)
            {
                // Group 2 is the image address, group 5 the title text, and group 6 the rest of
                // the list item up to "/li", which is searched for rating details.
                String androidRegexNormal = @"li(.*?)img src=""([^""]*)""(.*?)class=""title(.*?)>(.*?)</a>(.*?)/li";
                // This is the capital-letter variant with an unquoted class attribute. An extra
                // group between IMG and src shifts image, name and extras to groups 3, 6 and 7.
                String androidRegexCapitals = @"LI(.*?)IMG(.*?)src=""([^""]*)""(.*?)class=title(.*?)>(.*?)</A>(.*?)/LI";

                this.Android_competition = int.Parse(androidResultCount.Groups[1].Value);

                // The capital-letter pattern is tried only when this one finds no match at all, so
                // a page is read with one pattern or the other, never both.
                Match regex_android = Regex.Match(HTML, androidRegexNormal);

                int i = 0;
                int totalCount = 0;
                float totalRating = 0;
                if (regex_android.Success)
                {
                    while(regex_android.Success)
                    {
                        App app = new App();
                        app.image = regex_android.Groups[2].Value;
                        app.name = regex_android.Groups[5].Value;
                        string extras = regex_android.Groups[6].ToString();

                        //Rating: 3.8 stars\" class=\"snippet-reviews\">(68)
                        Match extrasMatch = Regex.Match(extras, @"Rating:\s(.*?)\sstars(.*?)class=""snippet-reviews"">\(([^\)]*)\)");
                        // A listing without the rating snippet is stored with 0 and 0, which still
                        // counts toward both averages.
                        if (extrasMatch.Success)
                        {
                            // Everything but digits and the decimal point is stripped before
                            // parsing, so a rating shown as 3.8 is stored as 3.8, on the same
                            // scale as the iPhone values.
                            app.rating = float.Parse(Regex.Replace(extrasMatch.Groups[1].Value, "([^0-9.])", ""), CultureInfo.InvariantCulture);
                            // Everything but digits is dropped, so "(1,024)" gives 1024.
                            app.ratingsCount = int.Parse(Regex.Replace(extrasMatch.Groups[3].Value, "([^0-9])", ""));
                        }
                        else
                        {
                            app.rating = 0;
                            app.ratingsCount = 0;
                        }

                        this.androidApps.Add(app);

                        totalRating += app.rating;
                        totalCount += app.ratingsCount;

                        i++;

                        // Reading stops after ten listings, as on the iPhone side.
                        if (i >= 10)
                        {
                            break;
                        }

                        regex_android = regex_android.NextMatch();
                    }
                }
                else
                {
                    //Try capitalized
                    regex_android = Regex.Match(HTML, androidRegexCapitals);

                    // Same loop as above, with the group numbers shifted.
                    while(regex_android.Success)
                    {
                        App app = new App();
                        app.image = regex_android.Groups[3].Value;
                        app.name = regex_android.Groups[6].Value;
                        string extras = regex_android.Groups[7].ToString();
                        //Rating: 3.8 stars\" class=\"snippet-reviews\">(68)
                        Match extrasMatch = Regex.Match(extras, @"Rating:\s(.*?)\sstars(.*?)class=snippet-reviews>\(([^\)]*)\)");
                        if (extrasMatch.Success) 
                        {
                            app.rating = float.Parse(Regex.Replace(extrasMatch.Groups[1].Value, "([^0-9.])", ""), CultureInfo.InvariantCulture);
                            app.ratingsCount = int.Parse(Regex.Replace(extrasMatch.Groups[3].Value, "([^0-9])", ""));
                        }
                        else
                        {
                            app.rating = 0;
                            app.ratingsCount = 0;
                        }

                        this.androidApps.Add(app);

                        totalRating += app.rating;
                        totalCount += app.ratingsCount;
                        
                        i++;
                        if (i >= 10)
                        {
                            break;
                        }
                        regex_android = regex_android.NextMatch();
                    }
                }
                // i can be 0 here when the results count was found but neither list pattern
                // matched; both averages are then 0.
                this.Android_avg_ratings_count = i == 0 ? 0 : (int) Math.Round((float) totalCount / i);
                this.Android_avg_rating = i == 0 ? 0 : totalRating / i;
            }
            else //no results found
            {
                // A page with no results count is treated as zero competition, whereas the iPhone
                // method leaves its count unchanged when resultCount is missing.
                this.Android_competition = 0;
                this.Android_avg_rating = 0;
                this.Android_avg_ratings_count = 0;
            }

        }
    }
}
