// Stand-in for the game's line and game servers: WebSocket JSON, plain HTTP GET of files and the payment server's order notices, on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// One loopback port: a WebSocket request gets the JSON protocol (request {api,seq,data}, reply
	/// {seq,error_no,error_msg,data}, push {api,data}); any other GET gets a file under the files folder.
	/// GET /push/N pushes api N to every socket; POST /payment is the platform's payment server telling of a paid order.
	/// </summary>
	public sealed class Server : IDisposable
	{
		private class Client
		{
			public WebSocket ws;
			public SemaphoreSlim sending = new SemaphoreSlim(1, 1);
		}

		public const int PUSH_PAYMENT_REFRESH = 90003;

		private readonly HttpListener http = new HttpListener();
		private readonly List<Client> clients = new List<Client>();
		private readonly string files;
		private readonly string newerTable;

		public int Port { get; private set; }
		public string Url { get { return "ws://127.0.0.1:" + Port + "/"; } }
		/// <summary>The one player's state, which the requests change.</summary>
		public Player Player { get; private set; }

		/// <summary>
		/// Starts serving on 127.0.0.1:port (0 = a free port). files: the folder served over HTTP (its
		/// gds/gds_version.csv is the version list); newerTable: a table the list marks one version newer.
		/// </summary>
		public static Server Start(int port, string files = null, string newerTable = null)
		{
			Server server = new Server(port == 0 ? FreePort() : port, files, newerTable);
			server.http.Start();
			_ = server.Accept();
			return server;
		}

		private Server(int port, string files, string newerTable)
		{
			Port = port;
			this.files = Path.GetFullPath(files ?? ".");
			this.newerTable = newerTable;
			Player = new Player(this.files);
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		private static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>Sends a push (no seq) to every open socket.</summary>
		public void Push(int api, object data)
		{
			string json = JsonMapper.ToJson(new { api = api, data = data ?? new object() });
			foreach (Client c in Clients()) _ = Send(c, json);
		}

		/// <summary>Drops every open socket (the server stays up), as a lost connection.</summary>
		public void DropAll()
		{
			foreach (Client c in Clients()) _ = c.ws.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "dropped", CancellationToken.None);
		}

		public void Stop()
		{
			if (!http.IsListening) return;
			http.Stop();
			foreach (Client c in Clients()) c.ws.Abort();
			http.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		private List<Client> Clients()
		{
			lock (clients) return new List<Client>(clients);
		}

		private async Task Accept()
		{
			while (http.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await http.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Handle(ctx);
			}
		}

		private async Task Handle(HttpListenerContext ctx)
		{
			try
			{
				if (ctx.Request.IsWebSocketRequest)
				{
					HttpListenerWebSocketContext wsc = await ctx.AcceptWebSocketAsync(null);
					await Serve(new Client { ws = wsc.WebSocket }, ctx.Request.Url.Authority);
					return;
				}
				string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
				byte[] body = null;
				if (path.StartsWith("push/"))
				{
					Push(int.Parse(path.Substring(5)), null);
					body = new byte[0];
				}
				else if (path == "payment")
				{
					body = Pay(ctx.Request);
				}
				else
				{
					body = ReadFile(path);
				}
				ctx.Response.StatusCode = body == null ? 404 : 200;
				if (body != null) await ctx.Response.OutputStream.WriteAsync(body, 0, body.Length);
				ctx.Response.Close();
			}
			catch (Exception) { }
		}

		/// <summary>Credits the order in the body ({iap_id, order_id}) to the player and pushes them a payment refresh;
		/// answers "ok" or the refusal's reason.</summary>
		private byte[] Pay(HttpListenerRequest request)
		{
			string answer = "ok";
			try
			{
				using (StreamReader body = new StreamReader(request.InputStream))
					lock (Player) Player.Paid(JsonMapper.ToObject(body.ReadToEnd()));
				Push(PUSH_PAYMENT_REFRESH, null);
			}
			catch (Refused e) { answer = e.Message; }
			if (Log != null) Log("server: payment " + answer);
			return Encoding.UTF8.GetBytes(answer);
		}

		/// <summary>A file under the files folder; the version list with newerTable's version raised by one.</summary>
		private byte[] ReadFile(string path)
		{
			string full = Path.GetFullPath(Path.Combine(files, path));
			if (!full.StartsWith(files) || !File.Exists(full)) return null;
			if (newerTable == null || Path.GetFileName(full) != "gds_version.csv") return File.ReadAllBytes(full);
			StringBuilder sb = new StringBuilder();
			foreach (string line in File.ReadAllLines(full))
			{
				string[] cells = line.Split(',');
				int v;
				if (cells.Length > 1 && cells[0] == newerTable && int.TryParse(cells[1], out v)) cells[1] = (v + 1).ToString();
				sb.Append(string.Join(",", cells)).Append('\n');
			}
			return Encoding.UTF8.GetBytes(sb.ToString());
		}

		private async Task Serve(Client c, string host)
		{
			lock (clients) clients.Add(c);
			byte[] buffer = new byte[8192];
			MemoryStream text = new MemoryStream();
			try
			{
				while (c.ws.State == WebSocketState.Open)
				{
					WebSocketReceiveResult r = await c.ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (r.MessageType == WebSocketMessageType.Close) break;
					text.Write(buffer, 0, r.Count);
					if (!r.EndOfMessage) continue;
					string reply = Answer(Encoding.UTF8.GetString(text.ToArray()), host);
					text.SetLength(0);
					await Send(c, reply);
				}
			}
			catch (Exception) { }
			lock (clients) clients.Remove(c);
			c.ws.Dispose();
		}

		/// <summary>Where the program prints each request it answers; null in tests.</summary>
		public static Action<string> Log;

		private string Answer(string json, string host)
		{
			JsonData msg = JsonMapper.ToObject(json);
			int seq = (int)msg["seq"];
			if (Log != null) Log("server: api " + msg["api"]);
			try
			{
				object data;
				lock (Player) data = Player.Handle((int)msg["api"], msg.ContainsKey("data") ? msg["data"] : null, "ws://" + host + "/game");
				return JsonMapper.ToJson(new { seq = seq, error_no = 0, error_msg = "", data = data });
			}
			catch (Refused e)
			{
				return JsonMapper.ToJson(new { seq = seq, error_no = e.No, error_msg = e.Message, data = new object() });
			}
		}

		private static async Task Send(Client c, string json)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			await c.sending.WaitAsync();
			try { await c.ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None); }
			catch (Exception) { }
			finally { c.sending.Release(); }
		}
	}

	/// <summary>A refused request: answered with error_no ≠ 0.</summary>
	public class Refused : Exception
	{
		public int No;
		public Refused(int no, string message) : base(message) { No = no; }
	}
}
