// Stand-in for the iTunes Search service, which can't be reached here. It answers GET /search
// from catalogue.txt in the service's own layout, and GET /artwork/N.png with a 60x60 logo.
// Start: mono ItunesSearch.exe [port]; the program reaches it through http_proxy.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;

namespace ItunesSearch
{
    static class Program
    {
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8080";
            string[] catalogue = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt"));

            // Mono takes proxy-form requests (GET http://host/path) only with the * prefix.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("iTunes Search stand-in listening on port " + port);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    answer(context, catalogue);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// Serves one request: a search, an app's logo, or 404.
        /// </summary>
        static void answer(HttpListenerContext context, string[] catalogue)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string path = request.Url.AbsolutePath;

            if (path == "/search")
            {
                string body = search(request, catalogue);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                response.ContentType = "text/javascript; charset=utf-8";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else if (path.StartsWith("/artwork/") && path.EndsWith(".png"))
            {
                int line = int.Parse(path.Substring(9, path.Length - 13));
                using (MemoryStream png = new MemoryStream())
                {
                    artwork(catalogue[line].Split('|')[1]).Save(png, ImageFormat.Png);
                    response.ContentType = "image/png";
                    png.WriteTo(response.OutputStream);
                }
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The apps of the asked store (us when no country is given) whose names hold every word of
        /// the term, case ignored, at most limit of them, one object a line.
        /// </summary>
        static string search(HttpListenerRequest request, string[] catalogue)
        {
            string term = (request.QueryString["term"] ?? "").Replace('+', ' ').ToLowerInvariant();
            string country = request.QueryString["country"] ?? "us";
            int limit;
            if (!int.TryParse(request.QueryString["limit"], out limit))
            {
                limit = 50;
            }
            string[] words = term.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string artworkBase = "http://" + request.UserHostName + "/artwork/";

            List<string> results = new List<string>();
            for (int line = 0; line < catalogue.Length && results.Count < limit; line++)
            {
                string[] app = catalogue[line].Split('|');
                if (catalogue[line].StartsWith("#") || app.Length < 4 || !app[0].Equals(country, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string name = app[1].ToLowerInvariant();
                if (!Array.TrueForAll(words, word => name.Contains(word)))
                {
                    continue;
                }

                List<string> fields = new List<string>();
                fields.Add("\"kind\":\"software\"");
                fields.Add("\"artworkUrl60\":\"" + artworkBase + line + ".png\"");
                fields.Add("\"trackName\":\"" + app[1].Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                if (app[2] != "")
                {
                    fields.Add("\"averageUserRating\":" + app[2]);
                    fields.Add("\"userRatingCount\":" + app[3]);
                }
                results.Add("{" + string.Join(", ", fields) + "}");
            }

            return "{\n \"resultCount\":" + results.Count + ",\n \"results\": [\n" + string.Join(",\n", results) + "]\n}\n";
        }

        /// <summary>
        /// A 60x60 logo in one flat colour picked from the app's name.
        /// </summary>
        static Bitmap artwork(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            Bitmap logo = new Bitmap(60, 60);
            using (Graphics g = Graphics.FromImage(logo))
            {
                g.Clear(Color.FromArgb(255, (hash >> 16) & 0xFF, (hash >> 8) & 0xFF, hash & 0xFF));
            }
            return logo;
        }
    }
}
