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
    public Server Server;
    public readonly string Url;
    /// <summary>One line per request the server answered: "path -> code".</summary>
    public readonly StringWriter ServerLog = new StringWriter();
    private readonly ServerOptions options;
    private readonly int port;
    private readonly string prefs = Path.GetTempFileName();

    public Session(bool online = true, ServerOptions options = null)
    {
        SetHour(12);
        File.Delete(prefs);
        if (!online) return;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        this.options = options ?? new ServerOptions();
        this.options.Log = TextWriter.Synchronized(ServerLog);
        Server = GameServer.Server.Start(port, this.options);
    }

    /// <summary>
    /// Sets the local hour that the game's clock reads (through TZ), whatever the hour of the run:
    /// the weather, and with it every later draw of a seeded run, follows it. Sessions start at noon.
    /// </summary>
    public static void SetHour(int hour)
    {
        int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12;
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
        TimeZoneInfo.ClearCachedData();
        Assert.Equal(TimeSpan.FromHours(offset), TimeZoneInfo.Local.BaseUtcOffset);
    }

    public void StopServer() => Server.Dispose();

    public void StartServer() => Server = GameServer.Server.Start(port, options);

    public int Requests(string path) => ServerLog.ToString().Split('\n').Count(l => l.StartsWith(path + " "));

    /// <summary>Starts the game online and logs in; the first run's guide is paged through.</summary>
    public Session Login(string device = "phone-1")
    {
        Start(device).Do("wait 1");
        if (NewPlayerRule.instance.gameObject.activeSelf)
            for (int i = 0; i < 5; i++) Do("click NewPlayerRule.ChangePic");
        return this;
    }

    /// <summary>A request signed by the game's own HttpUtil, as the client sends it; the answer's text.</summary>
    public string Post(string path, params string[] keyValues)
    {
        var map = new Dictionary<string, string>();
        for (int i = 0; i < keyValues.Length; i += 2) map.Add(keyValues[i], keyValues[i + 1]);
        return HttpUtil.Post(path, map).text;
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

    /// <summary>A text of the language in use as the screen shows it.</summary>
    public static string Lang(string key) => LangUtil.GetValue(key).Replace("\n", " / ");

    public string Text(string path) => Texts(path).FirstOrDefault();

    /// <summary>Every shown text at that path (list rows share one).</summary>
    public List<string> Texts(string path) => Screen().Where(l => l.StartsWith(path + ": ")).Select(l => l.Substring(path.Length + 2)).ToList();

    public T Get<T>(int index = 1) where T : Component => (T)Game.Find(typeof(T).Name + "#" + index);

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Server?.Dispose();
        File.Delete(prefs);
    }
}
