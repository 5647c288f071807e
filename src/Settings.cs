/*
 * Holds user preferences, with defaults set in the constructor: country "*", empty AdWords
 * credentials, word matching on, Firefox as the browser and difficulty values 20, 40 and 75.
 */
namespace NFmobile
{
    public class Settings
    {
        /// <summary>
        /// The browser field takes one of these two values.
        /// </summary>
        public const int BROWSER_FIREFOX = 0;
        public const int BROWSER_IE = 1;

        public string defCountry;
        public string adwordsUser;
        public string adwordsPass;
        public bool matchWords;
        public int browser;
        public string licensedTo;
        public int difEasy;
        public int difMedium;
        public int difHard;

        public Settings()
        {
            defCountry = "*";
            adwordsUser = "";
            adwordsPass = "";
            matchWords = true;
            browser = BROWSER_FIREFOX;
            licensedTo = "";
            difEasy = 20;
            difMedium = 40;
            difHard = 75;
        }
    }
}
