using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using Error = GK.Net.ServerPacket.Error;

/// <summary>
/// JSON over one WebSocket per server key. Requests carry a seq; the reply with that seq is mapped
/// onto the caller's type and handed to its callback on the engine's main thread, through the
/// SynchronizationContext that the engine gives the main thread (where GKNet is first used).
/// </summary>
public class GKNet
{
	private class Link
	{
		public ClientWebSocket ws = new ClientWebSocket();
		public string url;
		public Task queue;      // connect, then each send in turn
		public bool closing;
	}

	private class Call
	{
		public int api;
		public Action<string> ok;
		public Action<int, string> fail;
		public DateTime sent = DateTime.UtcNow;
	}

	private static GKNet instance;
	public static GKNet Instance { get { return instance ?? (instance = new GKNet()); } }

	private readonly Dictionary<string, Link> links = new Dictionary<string, Link>();
	private readonly Dictionary<int, Call> calls = new Dictionary<int, Call>();
	private readonly Dictionary<string, Action<int, string>> pushHandlers = new Dictionary<string, Action<int, string>>();
	private readonly Dictionary<string, Action> reconnectHandlers = new Dictionary<string, Action>();
	private int seq;
	private readonly SynchronizationContext main = SynchronizationContext.Current;

	/// <summary>Gets the milliseconds each request took to its reply (the dev ping label).</summary>
	public static Action<double> onRoundTrip;

	/// <summary>Connects to the server behind the key; callback gets {"server","url"} once it is open.</summary>
	public void Open<T>(string server, Action<T> callback)
	{
		Close(server);
		string url = NetAPI.Address[server];
		Link link = new Link { url = url };
		links[server] = link;
		link.queue = Connect(server, link, delegate {
			if (callback != null) callback(JsonMapper.ToObject<T>(JsonMapper.ToJson(new Dictionary<string, string> { { "server", server }, { "url", url } })));
		});
	}

	public void Send<T>(string server, int api, Dictionary<string, object> data, Action<T> callback, Action<Error> error = null)
	{
		Request(server, api, data, callback, delegate(int no, string msg) {
			if (error == null) { NetRTS.HandleSvrCode(no, msg); return; }
			error(new Error { error_no = no, error_msg = msg });
		});
	}

	public void Send1<T>(string server, int api, Dictionary<string, object> data, Action<T> callback, Action error)
	{
		Request(server, api, data, callback, delegate(int no, string msg) {
			if (error == null) NetRTS.HandleSvrCode(no, msg);
			else error();
		});
	}

	/// <summary>Pushes (messages without seq) from this server go to handler(api, dataJson).</summary>
	public void SetPushHandler(string server, Action<int, string> handler)
	{
		pushHandlers[server] = handler;
	}

	/// <summary>A lost socket to this server is opened once more; handler runs when that worked.</summary>
	public void SetReconnectHandler(string server, Action handler)
	{
		reconnectHandlers[server] = handler;
	}

	public void Close(string server)
	{
		Link link;
		if (!links.TryGetValue(server, out link)) return;
		links.Remove(server);
		link.closing = true;
		link.ws.Abort();
		link.ws.Dispose();
	}

	public void CloseAll()
	{
		foreach (string server in new List<string>(links.Keys)) Close(server);
		calls.Clear();
		reconnectHandlers.Clear();
	}

	/// <summary>The game socket is open.</summary>
	public bool SocketRunning()
	{
		Link link;
		return links.TryGetValue(NetAPI.GAME_SERVER, out link) && link.ws.State == WebSocketState.Open;
	}

	/// <summary>The game socket is open or still connecting.</summary>
	public bool SocketActive()
	{
		Link link;
		return links.TryGetValue(NetAPI.GAME_SERVER, out link) && (link.ws.State == WebSocketState.Open || link.ws.State == WebSocketState.Connecting || link.ws.State == WebSocketState.None);
	}

	private void Request<T>(string server, int api, Dictionary<string, object> data, Action<T> callback, Action<int, string> fail)
	{
		Link link;
		if (!links.TryGetValue(server, out link))
		{
			fail(-1, "net.error.connect");
			return;
		}
		int s = ++seq;
		calls[s] = new Call {
			api = api,
			ok = delegate(string json) { if (callback != null) callback(Map<T>(json)); },
			fail = fail
		};
		string msg = "{\"api\":" + api + ",\"seq\":" + s + ",\"data\":" + JsonMapper.ToJson(data ?? new Dictionary<string, object>()) + "}";
		byte[] bytes = Encoding.UTF8.GetBytes(msg);
		link.queue = link.queue.ContinueWith(t => link.ws.State == WebSocketState.Open
			? link.ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)
			: Task.CompletedTask).Unwrap();
	}

	private async Task Connect(string server, Link link, Action opened)
	{
		try
		{
			await link.ws.ConnectAsync(new Uri(link.url), CancellationToken.None).ConfigureAwait(false);
		}
		catch (Exception)
		{
			Lost(server, link, GKWebSocketErrors.NetDisconnect);
			return;
		}
		main.Post(delegate { opened(); }, null);
		_ = Receive(server, link);
	}

	private async Task Receive(string server, Link link)
	{
		byte[] buffer = new byte[8192];
		System.IO.MemoryStream text = new System.IO.MemoryStream();
		try
		{
			while (link.ws.State == WebSocketState.Open)
			{
				WebSocketReceiveResult r = await link.ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
				if (r.MessageType == WebSocketMessageType.Close) break;
				text.Write(buffer, 0, r.Count);
				if (!r.EndOfMessage) continue;
				string json = Encoding.UTF8.GetString(text.ToArray());
				text.SetLength(0);
				main.Post(delegate { Dispatch(server, json); }, null);
			}
		}
		catch (Exception) { }
		Lost(server, link, GKWebSocketErrors.CLOSE);
	}

	/// <summary>
	/// LitJson leaves a JSON object inside a List&lt;object&gt; empty, so such top-level lists get the
	/// rows as JsonData (an IDictionary).
	/// </summary>
	private static T Map<T>(string json)
	{
		T obj = JsonMapper.ToObject<T>(json);
		JsonData raw = null;
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType != typeof(List<object>)) continue;
			raw = raw ?? JsonMapper.ToObject(json);
			if (!raw.ContainsKey(f.Name) || raw[f.Name] == null || !raw[f.Name].IsArray) continue;
			List<object> rows = new List<object>();
			foreach (object row in raw[f.Name]) rows.Add(row);
			f.SetValue(obj, rows);
		}
		return obj;
	}

	/// <summary>Main thread: a reply goes to its call, a push to the server's push handler.</summary>
	private void Dispatch(string server, string json)
	{
		JsonData msg = JsonMapper.ToObject(json);
		string data = msg.ContainsKey("data") && msg["data"] != null ? msg["data"].ToJson() : "{}";
		if (!msg.ContainsKey("seq") || msg["seq"] == null)
		{
			Action<int, string> push;
			if (pushHandlers.TryGetValue(server, out push)) push((int)msg["api"], data);
			return;
		}
		Call call;
		int s = (int)msg["seq"];
		if (!calls.TryGetValue(s, out call)) return;
		calls.Remove(s);
		NetIndicatorManager.Instance.HideIndicator(call.api.ToString());
		if (onRoundTrip != null) onRoundTrip((DateTime.UtcNow - call.sent).TotalMilliseconds);
		int no = msg.ContainsKey("error_no") ? (int)msg["error_no"] : 0;
		if (no != 0) call.fail(no, msg.ContainsKey("error_msg") ? (string)msg["error_msg"] : "");
		else call.ok(data);
	}

	/// <summary>
	/// A socket not closed on purpose: one that was open is opened once more if a reconnect handler
	/// is set; otherwise the loss is reported, once, on the main thread.
	/// </summary>
	private void Lost(string server, Link link, GKWebSocketErrors error)
	{
		main.Post(delegate {
			if (link.closing) return;
			link.closing = true;
			if (links.ContainsKey(server) && links[server] == link) links.Remove(server);
			Action reconnect;
			if (error == GKWebSocketErrors.CLOSE && reconnectHandlers.TryGetValue(server, out reconnect))
			{
				Link next = new Link { url = link.url };
				links[server] = next;
				next.queue = Connect(server, next, reconnect);
				return;
			}
			Facade.Instance.SendNotification(new NetErrorNotication(null, error, null));
		}, null);
	}
}
