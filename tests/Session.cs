using System.Net;
using System.Net.Sockets;
using GameServer;
using Host;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the host starts it (the real scenes and frames), with the server
/// stand-in on a free loopback port unless the run is offline.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly List<string> Output = new List<string>();
    public readonly Server Server;
    public readonly string Url;
    private readonly string prefs = Path.GetTempFileName();

    public Session(bool online = true, ServerOptions options = null)
    {
        File.Delete(prefs);
        if (online)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = GameServer.Server.Start(port, options);
            Url = "http://127.0.0.1:" + port;
        }
    }

    /// <summary>Starts (or restarts, as a new app process on the same phone) the game at Home.</summary>
    public Session Start(string device = "phone-1", int seed = 7)
    {
        Game.Start(new Options { Server = Url ?? "http://127.0.0.1:9", Prefs = prefs, Device = device, Seed = seed }, Output.Add);
        return this;
    }

    public Session Do(params string[] commands)
    {
        foreach (string command in commands) Game.Do(command);
        return this;
    }

    /// <summary>The lines that the show command prints now.</summary>
    public List<string> Screen()
    {
        int from = Output.Count;
        Game.Show();
        return Output.Skip(from).ToList();
    }

    public string Text(string path) => Screen().FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);

    public T Get<T>(int index = 1) where T : Component => (T)Game.Find(typeof(T).Name + "#" + index);

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Server?.Dispose();
        File.Delete(prefs);
    }
}
