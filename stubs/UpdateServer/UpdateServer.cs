// Stand-in for the plug-in's update server: serves the files of a folder over HTTP on 127.0.0.1, by
// the request's URL path. A request through a proxy names the whole URL, so whatever host it names
// is served from the same folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class UpdateServer
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: UpdateServer.exe PORT FOLDER");
            return 2;
        }
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Serving " + args[1] + " on 127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Serves the folder on the port (0 for a free one) until the listener is stopped.</summary>
    public static TcpListener Start(int port, string folder)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                    Serve(listener.AcceptTcpClient(), folder);
            }
            catch (SocketException) { } // stopped
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(TcpClient client, string folder)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { } // headers
            string file = null;
            if (requestLine.Length == 3 && requestLine[0] == "GET")
                file = Path.Combine(folder, Uri.UnescapeDataString(new Uri(new Uri("http://127.0.0.1/"), requestLine[1]).AbsolutePath).TrimStart('/'));
            bool found = file != null && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
