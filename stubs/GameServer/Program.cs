using System;
using System.Threading;

/// <summary>
/// Starts the stand-in for the game server and the platform server: GameServer PORT (default 8081).
/// The client reaches it with GAME_SERVER=127.0.0.1:PORT.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
        GameServer server = new GameServer(port);
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (GAME_SERVER=127.0.0.1:" + port + ")");
        Thread.Sleep(Timeout.Infinite);
    }
}
