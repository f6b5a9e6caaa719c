// Stand-in for BestHTTP: HTTPRequest/HTTPResponse over System.Net.Http, and HTTPManager's heartbeats.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Extensions;
using UnityEngine;

namespace BestHTTP {
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public enum HTTPRequestStates { Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

	/// <summary>A GET request sent on a background thread; the callback runs on the engine's main thread once it has a final state.</summary>
	public class HTTPRequest {
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectCallback = Connect }) { Timeout = TimeSpan.FromSeconds(60) };

		/// <summary>Connects within 20 seconds, else fails with a TimeoutException (reported as ConnectionTimedOut).</summary>
		static async ValueTask<Stream> Connect(SocketsHttpConnectionContext context, CancellationToken token) {
			Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
			using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(token)) {
				cts.CancelAfter(TimeSpan.FromSeconds(20));
				try {
					await s.ConnectAsync(context.DnsEndPoint, cts.Token);
					return new NetworkStream(s, true);
				} catch (OperationCanceledException) when (!token.IsCancellationRequested) {
					s.Dispose();
					throw new TimeoutException("connection timed out");
				} catch {
					s.Dispose();
					throw;
				}
			}
		}

		readonly Uri uri;
		readonly OnRequestFinishedDelegate callback;

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) {
			this.uri = uri;
			this.callback = callback;
		}

		/// <summary>Nothing is cached here, so this only records the wish.</summary>
		public bool DisableCache { get; set; }
		public Exception Exception { get; private set; }
		public HTTPRequestStates State { get; private set; }

		public HTTPRequest Send() {
			State = HTTPRequestStates.Processing;
			Task.Run(async () => {
				HTTPResponse response = null;
				try {
					using (HttpResponseMessage m = await client.GetAsync(uri)) {
						byte[] data = await m.Content.ReadAsByteArrayAsync();
						response = new HTTPResponse((int)m.StatusCode, m.ReasonPhrase, data);
					}
					State = HTTPRequestStates.Finished;
				} catch (HttpRequestException e) when (e.InnerException is TimeoutException) {
					Exception = e;
					State = HTTPRequestStates.ConnectionTimedOut;
				} catch (OperationCanceledException e) {
					Exception = e;
					State = HTTPRequestStates.TimedOut;
				} catch (Exception e) {
					Exception = e;
					State = HTTPRequestStates.Error;
				}
				EngineHost.Post(() => {
					if (callback != null)
						callback(this, response);
				});
			});
			return this;
		}
	}

	public class HTTPResponse {
		readonly int statusCode;

		internal HTTPResponse(int statusCode, string message, byte[] data) {
			this.statusCode = statusCode;
			Message = message;
			Data = data;
		}

		/// <summary>A 2xx status, or a 304 Not Modified.</summary>
		public bool IsSuccess { get { return (statusCode >= 200 && statusCode < 300) || statusCode == 304; } }
		public byte[] Data { get; private set; }
		public string Message { get; private set; }
		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }

		/// <summary>
		/// Always an empty 0x0 texture that ignores Data in this stub, unlike BestHTTP, which loads
		/// the response bytes into the texture.
		/// </summary>
		public Texture2D DataAsTexture2D { get { return new Texture2D(0, 0); } }
	}

	public static class HTTPManager {
		public static HeartbeatManager Heartbeats { get; } = new HeartbeatManager();
	}
}

namespace BestHTTP.Extensions {
	public interface IHeartbeat {
		void OnHeartbeatUpdate(TimeSpan dif);
	}

	/// <summary>Calls every subscriber once a frame with the engine time since the previous frame.</summary>
	public sealed class HeartbeatManager {
		readonly List<IHeartbeat> heartbeats = new List<IHeartbeat>();

		internal HeartbeatManager() {
			PluginRunner.Tick += Update;
		}

		public void Subscribe(IHeartbeat heartbeat) {
			PluginRunner.Ensure();
			if (!heartbeats.Contains(heartbeat))
				heartbeats.Add(heartbeat);
		}

		public void Unsubscribe(IHeartbeat heartbeat) {
			heartbeats.Remove(heartbeat);
		}

		void Update(float deltaTime) {
			TimeSpan dif = TimeSpan.FromSeconds(deltaTime);
			foreach (IHeartbeat h in heartbeats.ToArray())
				h.OnHeartbeatUpdate(dif);
		}
	}
}
