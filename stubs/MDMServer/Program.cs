// Stand-in for the management server: the command line that starts it.

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace MDMServer
{
    /// <summary>
    /// MDMServer.exe [--config server.ini] [--port 8080] [--user bob] [--domain corp]
    /// [--password secret] [--eula 0|1] [--timeout 5] [--audible 0|1] [--apps DIR] [--files DIR].
    /// The settings file holds the same names as key=value lines; the command line wins over it.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            Dictionary<string, string> given = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                given[args[i].TrimStart('-')] = args[i + 1];
            }

            // Folders named in the settings file are taken from its folder, those on the command
            // line from the current folder. The default data folder is beside the settings file,
            // else beside the program, else in the current folder.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (!Directory.Exists(Path.Combine(baseDir, "data")))
            {
                baseDir = Directory.GetCurrentDirectory();
            }
            if (given.ContainsKey("config"))
            {
                string config = Path.GetFullPath(given["config"]);
                baseDir = Path.GetDirectoryName(config);
                foreach (string line in File.ReadAllLines(config))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }
            foreach (string folder in new string[] { "apps", "files" })
            {
                if (settings.ContainsKey(folder))
                {
                    settings[folder] = Path.Combine(baseDir, settings[folder]);
                }
            }
            foreach (KeyValuePair<string, string> pair in given)
            {
                settings[pair.Key] = pair.Value;
            }

            Server server = new Server();
            server.Port = Int32.Parse(Get(settings, "port", server.Port.ToString()));
            server.User = Get(settings, "user", server.User);
            server.Domain = Get(settings, "domain", server.Domain);
            server.Password = Get(settings, "password", server.Password);
            server.ShowEULA = Get(settings, "eula", "0") == "1";
            server.ChallengeTimeout = Int32.Parse(Get(settings, "timeout", server.ChallengeTimeout.ToString()));
            server.AudibleAlert = Get(settings, "audible", "0") == "1";
            server.AppsFolder = Path.GetFullPath(Get(settings, "apps", Path.Combine(baseDir, "data", "apps")));
            server.FilesFolder = Path.GetFullPath(Get(settings, "files", Path.Combine(baseDir, "data", "files")));

            server.Start();
            Console.WriteLine("listening on " + server.Prefix + " apps " + server.AppsFolder + " files " + server.FilesFolder);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
        }

        private static string Get(Dictionary<string, string> settings, string name, string missing)
        {
            return settings.ContainsKey(name) ? settings[name] : missing;
        }
    }
}
