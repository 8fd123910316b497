// Stand-in for the game's server (not the real one): command-line entry point.
namespace GameServer;

public static class Program
{
    const string Usage = "usage: dotnet run --project stubs/GameServer -- PORT [--app-key KEY] [--version N] [--notice TEXT]";

    public static int Main(string[] args)
    {
        var options = new ServerOptions { Log = Console.Out };
        int port = 0;
        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i];
            bool hasValue = i + 1 < args.Length;
            if (a == "--app-key" && hasValue) options.AppKey = args[++i];
            else if (a == "--notice" && hasValue) options.Notice = args[++i];
            else if (a == "--version" && hasValue && long.TryParse(args[i + 1], out long v)) { options.Version = v; i++; }
            else if (port == 0 && int.TryParse(a, out int p) && p > 0 && p < 65536) port = p;
            else { Console.Error.WriteLine(Usage); return 2; }
        }
        if (port == 0) { Console.Error.WriteLine(Usage); return 2; }

        Server started;
        try { started = Server.Start(port, options); }
        catch (System.Net.HttpListenerException e)
        {
            Console.Error.WriteLine($"cannot listen on http://127.0.0.1:{port}: {e.Message}");
            return 1;
        }
        using var server = started;
        Console.WriteLine($"listening on http://127.0.0.1:{port}");

        var done = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => done.Set();
        done.Wait();
        return 0;
    }
}
