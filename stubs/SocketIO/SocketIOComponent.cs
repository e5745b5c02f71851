// Replacement of the socket component: hands socket.io to SocketIOClient and dispatches its events on the frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace SocketIO
{
	public class SocketIOComponent : MonoBehaviour
	{
		private readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
		// Filled on the socket library's threads, emptied on the frame loop.
		private readonly ConcurrentQueue<SocketIOEvent> received = new ConcurrentQueue<SocketIOEvent>();
		// What is emitted waits here until the connection is up.
		private readonly ConcurrentQueue<KeyValuePair<string, string>> outbox = new ConcurrentQueue<KeyValuePair<string, string>>();
		private readonly SemaphoreSlim wake = new SemaphoreSlim(0);
		private readonly CancellationTokenSource closing = new CancellationTokenSource();
		private volatile SocketIOClient.SocketIO client;

		public void On(string name, Action<SocketIOEvent> callback)
		{
			List<Action<SocketIOEvent>> list;
			if (!handlers.TryGetValue(name, out list))
			{
				handlers[name] = list = new List<Action<SocketIOEvent>>();
			}
			list.Add(callback);
		}

		public void Off(string name, Action<SocketIOEvent> callback)
		{
			List<Action<SocketIOEvent>> list;
			if (handlers.TryGetValue(name, out list))
			{
				list.Remove(callback);
			}
		}

		public void OffAll(string name)
		{
			handlers.Remove(name);
		}

		public void Emit(string name, JSONObject data)
		{
			outbox.Enqueue(new KeyValuePair<string, string>(name, data.ToString()));
			wake.Release();
		}

		private void Start()
		{
			// The library's component takes its address from its url field and connects in Start
			// only when autoConnect is set. This stub reads the RACE_SERVER_URL environment
			// variable, falls back to a fixed local address, and always connects.
			string url = Environment.GetEnvironmentVariable("RACE_SERVER_URL");
			if (string.IsNullOrEmpty(url))
			{
				url = "http://localhost:3000";
			}
			Task.Run(() => Run(new Uri(url), closing.Token));
		}

		// Connects, sends what waits in the outbox, and connects again (with a new client, as a
		// dropped one cannot connect again) when the connection drops.
		private async Task Run(Uri url, CancellationToken token)
		{
			bool failed = false;
			while (!token.IsCancellationRequested)
			{
				try
				{
					if (client == null || !client.Connected)
					{
						if (client != null) client.Dispose();
						client = new SocketIOClient.SocketIO(url);
						// Only named server events reach the handlers. The library component also
						// dispatches open, close and error events, which this stub never queues.
						client.OnAny(Receive);
						client.OnDisconnected += (sender, reason) => wake.Release();
						await client.ConnectAsync(token);
						Debug.Log("Socket: connected to " + url);
						failed = false;
					}
					KeyValuePair<string, string> message;
					while (client.Connected && outbox.TryPeek(out message))
					{
						await client.EmitAsync(message.Key, new object[] { JsonNode.Parse(message.Value) });
						outbox.TryDequeue(out message);
					}
					await wake.WaitAsync(token);
				}
				catch (Exception e)
				{
					if (token.IsCancellationRequested) return;
					if (!failed) Debug.Log("Socket: no connection to " + url + " (" + e.Message + "), retrying");
					failed = true;
					await Task.WhenAny(Task.Delay(1000, token));
				}
			}
		}

		private Task Receive(string name, SocketIOClient.IEventContext ctx)
		{
			JSONObject frame = new JSONObject(ctx.RawText);
			received.Enqueue(new SocketIOEvent(name, frame.list.Count > 1 ? frame.list[1] : null));
			return Task.CompletedTask;
		}

		private void Update()
		{
			SocketIOEvent e;
			while (received.TryDequeue(out e))
			{
				List<Action<SocketIOEvent>> list;
				if (handlers.TryGetValue(e.name, out list))
				{
					foreach (Action<SocketIOEvent> callback in list.ToArray())
					{
						callback(e);
					}
				}
			}
		}

		private void OnDestroy()
		{
			closing.Cancel();
			SocketIOClient.SocketIO c = client;
			if (c == null) return;
			try
			{
				c.DisconnectAsync().Wait(500);
			}
			catch (Exception)
			{
			}
			c.Dispose();
		}
	}
}
