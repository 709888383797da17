/*
 * Captures the game's posted reports during the tests. At module load it opens a loopback
 * listener, points HttpClient's default proxy at it, and queues each request body for the tests to
 * read.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A loopback listener that the default proxy points at, so no report leaves this machine; it keeps each body and replies "ok".</summary>
static class Feedback
{
    public static readonly ConcurrentQueue<string> posts = new ConcurrentQueue<string>();

    [ModuleInitializer]
    internal static void Listen()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint to
        // build the proxy address.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        Task.Run(async () =>
        {
            while (true)
            {
                using var client = await server.AcceptTcpClientAsync();
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                var length = 0;
                // Headers are read up to the blank line. Only Content-Length sets how many
                // characters are read as the body, so without that header the body is empty.
                for (string line; (line = reader.ReadLine()) != "";)
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                var body = new char[length];
                reader.ReadBlock(body, 0, length);
                posts.Enqueue(new string(body));
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
            }
        });
    }
}
