// Stand-in for the game's line and game servers: the program's start.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		/// <summary>
		/// Args: [port] [files folder] [newer table]. Else env GK_SERVER_URL's port (default 9100),
		/// GK_SERVER_FILES (default src/Resources) and GK_GDS_NEWER.
		/// </summary>
		public static void Main(string[] args)
		{
			string url = Environment.GetEnvironmentVariable("GK_SERVER_URL");
			int port = args.Length > 0 ? int.Parse(args[0]) : string.IsNullOrEmpty(url) ? 9100 : new Uri(url).Port;
			string files = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GK_SERVER_FILES") ?? "src/Resources";
			string newer = args.Length > 2 ? args[2] : Environment.GetEnvironmentVariable("GK_GDS_NEWER");
			Server.Log = Console.WriteLine;
			using (Server server = Server.Start(port, files, newer))
			{
				Console.WriteLine("game server stand-in on " + server.Url + ", files from " + files);
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
				stop.WaitOne();
			}
		}
	}
}
