using System;
using System.IO;
using System.Windows.Forms;

using Newtonsoft.Json;

namespace NFmobile
{
    static class Program
    {
        /// <summary>
        /// Looks one keyword up and shows its Top 10 window: in the iPhone store when only the
        /// keyword is given, else in an Android store results page saved from the browser.
        /// Settings come from settings.json in the current folder, or the defaults.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: NFmobile.exe keyword [android-results-page]");
                return;
            }

            Settings settings = File.Exists("settings.json") ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText("settings.json")) : new Settings();
            Keyword k = new Keyword(args[0], -1);
            bool iPhone = args.Length == 1;
            if (iPhone)
            {
                k.get_iPhone_competition(settings.defCountry);
                Console.WriteLine(k.keyword + ": iPhone competition " + k.iPhone_competition + ", average ratings count " + k.iPhone_avg_ratings_count + ", average rating " + k.iPhone_avg_rating.ToString("F"));
            }
            else
            {
                k.get_Android_competition(File.ReadAllText(args[1]));
                Console.WriteLine(k.keyword + ": Android competition " + k.Android_competition + ", average ratings count " + k.Android_avg_ratings_count + ", average rating " + k.Android_avg_rating.ToString("F"));
            }
            Application.Run(new AppList(k, iPhone));
        }
    }
}
