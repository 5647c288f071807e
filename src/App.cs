/*
 * Holds one store listing as plain public fields (name, image address, description, rating and
 * ratings count), all starting empty or zero.
 */
using System.Security.Cryptography;

using System.Windows.Forms;
using Newtonsoft.Json;



using System.Media; // SoundPlayer


namespace NFmobile
{
    class App
    {
        public string name;
        public string image;
        public string description;
        public int ratingsCount;
        public float rating;

        public App()
        {
            name = "";
            image = "";
            description = "";
            this.ratingsCount = 0;
            this.rating = 0;
        }
    }
}
