// A stand-in for the game's content servers (assets.example, www.brandsite.example, downloads.example), not the servers.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ContentServer
{
    /// <summary>Serves a folder on 127.0.0.1 to proxied requests: http://HOST/PATH is the file FOLDER/HOST/PATH, a missing
    /// file is 404. (HttpListener only takes a request for another host on a wildcard prefix, which listens on every
    /// interface, so this reads the request line itself.) Port 0 takes a free port.</summary>
    public sealed class StaticServer : IDisposable
    {
        readonly TcpListener listener;
        readonly string folder;

        public StaticServer(string folder, int port = 0)
        {
            this.folder = Path.GetFullPath(folder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public string Url { get { return "http://127.0.0.1:" + Port; } }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    string file = request.Length > 1 && Uri.TryCreate(request[1], UriKind.Absolute, out Uri uri)
                        ? Path.GetFullPath(Path.Combine(folder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/')))) : null;
                    bool found = file != null && file.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(file);
                    byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
                    Console.WriteLine((found ? "200 " : "404 ") + string.Join(" ", request));
                    stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                }
            }
        }

        public void Dispose() { listener.Stop(); }
    }
}
