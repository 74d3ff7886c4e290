using System;
using System.Threading;

/// <summary>
/// Starts the stand-in for the game server and the platform server: GameServer PORT (default 8081)
/// [wrong-version] [maintenance=NOTICE]. The client reaches it with GAME_SERVER=127.0.0.1:PORT.
/// wrong-version answers every login WrongVersion; maintenance shuts the servers in the server list
/// and gives NOTICE as the server notice.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
        GameServer server = new GameServer(port);
        foreach (string arg in args)
        {
            if (arg == "wrong-version")
            {
                server.Game.WrongVersion = true;
            }
            else if (arg.StartsWith("maintenance="))
            {
                server.MaintenanceNotice = arg.Substring("maintenance=".Length);
            }
        }
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (GAME_SERVER=127.0.0.1:" + port + ")");
        Thread.Sleep(Timeout.Infinite);
    }
}
