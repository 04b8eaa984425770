// Plain stand-in for the game's server (leaderboard host and feedback host): the console start.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// Serves on http://127.0.0.1:PORT/ (PORT from the first argument, 8081 by default) until
        /// Ctrl+C or the process is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            Server server = Server.Start(port);
            Console.WriteLine(server.Url);
            stop.WaitOne();
            server.Stop();
        }
    }
}
