using System;

namespace Host
{
    /// <summary>
    /// dotnet run --project example -- [--server URL] [--prefs FILE] [--device ID] [--seed N]
    /// Starts the game at Home and reads one command a line: show, click, type, drag, hold, wait, quit.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Options();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--server": options.Server = args[i + 1]; break;
                    case "--prefs": options.Prefs = args[i + 1]; break;
                    case "--device": options.Device = args[i + 1]; break;
                    case "--seed": options.Seed = int.Parse(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("usage: [--server URL] [--prefs FILE] [--device ID] [--seed N]");
                        return 2;
                }
            }
            Game.Start(options, Console.WriteLine);
            string line;
            while ((line = Console.ReadLine()) != null && Game.Do(line)) { }
            return 0;
        }
    }
}
