// Stand-in for the web sites that BriviNor names (www.imdb.com and its image host, www.mymovies.it,
// www.google.it), which these machines cannot reach. It listens on 127.0.0.1 at the port of the setting
// BRIVINOR_SITES_PORT (or its first argument) and is reached as the program's HTTP proxy, so the code's
// URLs stay as they are. Every answer is computed from titles.tsv; images are blank placeholder art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Sites
{
    public class Server
    {
        readonly TcpListener listener;
        readonly Pages pages;

        public Server(int port, string data)
        {
            pages = new Pages(Title.Load(data));
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("BRIVINOR_SITES_PORT");
            Server server = new Server(int.Parse(setting), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "titles.tsv"));
            server.Start();
            Console.WriteLine("sites: listening on 127.0.0.1:" + setting);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string line = reader.ReadLine();
                string host = "";
                for (string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine())
                    if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        host = header.Substring(5).Trim();
                // Only the target in request[1] is used: the method is not read and no request
                // body is taken, so a HEAD request gets the page body too, which an HTTP server
                // following the standard leaves out.
                string[] request = (line ?? "").Split(' ');
                if (request.Length < 2)
                    return;
                // A proxy gets the absolute form: GET http://www.imdb.com/find?q=x HTTP/1.1
                string target = request[1];
                Uri url = target.StartsWith("http") ? new Uri(target) : new Uri("http://" + host + target);
                Response response = pages.Answer(url);
                StringBuilder head = new StringBuilder();
                head.Append("HTTP/1.1 " + response.Status + "\r\n");
                if (response.Location != null)
                    head.Append("Location: " + response.Location + "\r\n");
                head.Append("Content-Type: " + response.ContentType + "\r\n");
                // Mono's client reads Proxy-Connection, not Connection, from a proxy's answer to know the socket is not kept.
                head.Append("Content-Length: " + response.Body.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
                byte[] bytes = Encoding.ASCII.GetBytes(head.ToString());
                stream.Write(bytes, 0, bytes.Length);
                stream.Write(response.Body, 0, response.Body.Length);
            }
        }
    }

    public class Response
    {
        public string Status = "200 OK";
        public string ContentType = "text/html; charset=utf-8";
        public string Location;
        public byte[] Body = new byte[0];
    }

    public class Title
    {
        public string Id, Kind, Name, Original, Year, Runtime, Rating, Director, Plot, Italian, Series;
        public string[] Genres, Cast, ItalianGenres;
        public int Season, Episode;

        public static List<Title> Load(string path)
        {
            List<Title> titles = new List<Title>();
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] f = lines[i].Split('\t');
                if (f.Length < 16)
                    continue;
                titles.Add(new Title
                {
                    Id = f[0], Kind = f[1], Name = f[2], Original = f[3], Year = f[4], Runtime = f[5],
                    Genres = f[6].Split('|'), Rating = f[7], Director = f[8], Cast = f[9].Split('|'), Plot = f[10],
                    Italian = f[11], ItalianGenres = f[12].Split('|'), Series = f[13],
                    Season = f[14] == "" ? 0 : int.Parse(f[14]), Episode = f[15] == "" ? 0 : int.Parse(f[15])
                });
            }
            return titles;
        }

        // The film's page on myMovies: /film/YYYY/<italian title>/
        public string MyMoviesUrl
        {
            get { return "http://www.mymovies.it/film/" + Year + "/" + Pages.Normalize(Italian).Replace(' ', '-') + "/"; }
        }
    }
}
