// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// dotnet run --project stubs/GameServer -- [port, default 8000] [data file, default player.json beside the program]
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal static class Program
{
	private static int Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args[0]) : 8000;
		GameServer server = new GameServer (port, args.Length > 1 ? args[1] : null);
		server.Start ();
		Console.WriteLine ("Game server stand-in listening on http://127.0.0.1:" + port + "/");
		// Runs until Ctrl+C or SIGTERM only: started in the background, standard input may be closed.
		ManualResetEventSlim stop = new ManualResetEventSlim ();
		using (PosixSignalRegistration.Create (PosixSignal.SIGINT, context => { context.Cancel = true; stop.Set (); }))
		using (PosixSignalRegistration.Create (PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set (); }))
		{
			stop.Wait ();
		}
		server.Stop ();
		return 0;
	}
}
