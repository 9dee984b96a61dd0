// A stand-in for the game's content servers, not the servers: serves FOLDER on 127.0.0.1:PORT until stopped.
using System;
using System.Threading;

namespace ContentServer
{
    /// <summary>dotnet run --project stubs/ContentServer -- FOLDER PORT; then run the Player with http_proxy=http://127.0.0.1:PORT.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new StaticServer(args[0], int.Parse(args[1])))
            {
                Console.WriteLine("serving " + args[0] + " to http_proxy=" + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
