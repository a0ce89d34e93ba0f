using System;
using System.IO;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// Runs the backend stand-in until it is stopped (Ctrl+C). It listens on the api domain of the settings file
    /// the app ships (GalbevelRoomConfig.json), or on the address given with --urls; its data is data.json.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string dir = AppContext.BaseDirectory;
            int i = Array.IndexOf(args, "--urls");
            string url = i >= 0 && i + 1 < args.Length ? args[i + 1]
                : (string)JObject.Parse(File.ReadAllText(Path.Combine(dir, "GalbevelRoomConfig.json")))["runurl_domainName_vroom"];
            var app = Backend.Start(url.TrimEnd('/'), Path.Combine(dir, "data.json")).GetAwaiter().GetResult();
            Console.WriteLine("backend stand-in listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }
    }
}
