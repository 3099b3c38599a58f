// Stand-in for BestHTTP's WebSocket: the members that WebsocketClientController calls, handing on to .NET's
// ClientWebSocket. OnOpen and OnMessage come back on the SynchronizationContext that was current at Open(),
// the engine's main thread. A failed connection prints one line and nothing else happens.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
	public class WebSocket
	{
		readonly Uri uri;
		ClientWebSocket socket;
		SynchronizationContext context;
		Task sending = Task.CompletedTask;

		public event Action<WebSocket> OnOpen;
		public event Action<WebSocket, string> OnMessage;

		public WebSocket(Uri uri)
		{
			this.uri = uri;
		}

		public void Open()
		{
			context = SynchronizationContext.Current ?? new SynchronizationContext();
			socket = new ClientWebSocket();
			Task.Run(() => Receive(socket));
		}

		async Task Receive(ClientWebSocket s)
		{
			try
			{
				await s.ConnectAsync(uri, CancellationToken.None);
			}
			catch (Exception e)
			{
				Console.WriteLine("WebSocket: no connection to " + uri + ": " + e.Message);
				return;
			}
			context.Post(_ => OnOpen?.Invoke(this), null);
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();
			try
			{
				while (true)
				{
					WebSocketReceiveResult result = await s.ReceiveAsync(buffer, CancellationToken.None);
					if (result.MessageType == WebSocketMessageType.Close) return;
					message.Write(buffer, 0, result.Count);
					if (!result.EndOfMessage) continue;
					string text = Encoding.UTF8.GetString(message.ToArray());
					message.SetLength(0);
					context.Post(_ => OnMessage?.Invoke(this, text), null);
				}
			}
			catch (WebSocketException)
			{
				// The connection dropped.
			}
		}

		// Sends go out one after another, in order.
		public void Send(string message)
		{
			ClientWebSocket s = socket;
			if (s == null) return;
			byte[] bytes = Encoding.UTF8.GetBytes(message);
			sending = sending.ContinueWith(_ => s.State == WebSocketState.Open ? s.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None) : Task.CompletedTask).Unwrap();
		}

		// Does nothing on a socket never opened.
		public void Close()
		{
			ClientWebSocket s = socket;
			if (s == null) return;
			socket = null;
			sending = sending.ContinueWith(_ => s.State == WebSocketState.Open ? s.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None) : Task.CompletedTask).Unwrap();
		}
	}
}
