// Stand-in for the cross-promotion server, which can't be had: it answers the game's request on this machine
// with a property list built from the request's game and language, with blank PNG images.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Claunia.PropertyList;
using UnityEngine;

namespace MoreGames
{
    public static class MoreGamesServer
    {
        /// <summary>Starts serving on a free loopback port; returns its address.</summary>
        public static string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var query = context.Request.QueryString;
                    var body = Encoding.UTF8.GetBytes(Answer(address, query["game"], query["lang"]));
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return address;
        }

        public static string Answer(string address, string game, string lang)
        {
            if (string.IsNullOrEmpty(game)) return "no";
            var link = $"{address}promo/{game}?lang={lang}";
            var answer = new NSDictionary
            {
                { "image", Image(180, 180) },
                { "actionUrl", link + "&from=button" },
                { "imageSmall", Image(640, 100) },
                { "actionUrlSmall", link + "&from=banner" },
                { "imageInterstitial", Image(640, 1136) },
                { "actionUrlInterstitial", link + "&from=interstitial" },
                { "ImageInterstitialFrequency", 2 },
            };
            return answer.ToXmlPropertyList();
        }

        private static string Image(int width, int height)
        {
            return System.Convert.ToBase64String(new Texture2D(width, height).EncodeToPNG());
        }
    }
}
