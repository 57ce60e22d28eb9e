/*
 * Runs both sides of a SiMon handshake over a loopback TCP connection, then builds and reloads a
 * punch-through record. The client writes an upgrade request carrying the network and
 * subscriptions from the command line. The server side parses it into a WebSocketBase and answers
 * with a 101 response, which the client parses into its own WebSocketBase. The punch-through
 * helper is then advanced through steps 2, 3 and 4 with the connection's endpoints, passed through
 * Serialize and Deserialize, and logged.
 */
using System.Net;
using System.Net.Sockets;
using Serilog;
using SiMon_Logging;
using WebSockets.Common;
using WebSockets.Common.Punchthrough;

namespace WebSockets.Example
{
	// A SiMon handshake over loopback and a punch-through record.
	// Usage: dotnet run --project example -- <network> <subscriptions>
	public class Program
	{
		public static void Main(string[] args)
		{
			// One console logger serves as both the info and the error logger.
			var console = new LoggerConfiguration().WriteTo.Console().CreateLogger();
			var logger = new WebSocketLogger(new clsMainLogger { MyInfoLogger = console, MyErrorLogger = console });

			// Port 0 lets the operating system pick a free port, and LocalEndpoint read after
			// Start gives the port actually bound.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var client = new TcpClient();
			client.Connect((IPEndPoint)listener.LocalEndpoint);
			// Connect returns once the listener has queued the connection, so accepting it
			// afterwards on the same thread does not block.
			var server = listener.AcceptTcpClient();

			// args[0] is both the network and the only allowed cross network, and args[1] goes
			// into Subscriptions unchanged; fewer than two arguments throws
			// IndexOutOfRangeException. No blank line is written here because WriteHttpHeader
			// appends the terminator.
			HttpHelper.WriteHttpHeader("GET / HTTP/1.1\r\nNetwork: " + args[0] + "\r\nIsHost: true\r\nSubscriptions: " + args[1] +
				"\r\nSplitMessageViable: true\r\nSiMonProtocolVersion: 2\r\nSiMonPunchthroughEnabled: true\r\nSiMonAllowedCrossNetworks: " + args[0], client.GetStream());
			var serverSide = new WebSocketBase();
			WebsocketHandshakeHelper.ServerReadHandshakeInfo(serverSide, server.GetStream());
			logger.Information("Server got network {0}, client type {1}, subscriptions {2}, allowed networks {3}, protocol version {4}",
				serverSide.Network, serverSide.mySimonClientTyp, serverSide.Subscriptions, serverSide._partnerallowedsourcenetworks, serverSide._partnerWebsocketVersion);

			HttpHelper.WriteHttpHeader("HTTP/1.1 101 Switching Protocols\r\nWebSocketServiceID: " + args[0] + "-service" +
				"\r\nSplitMessageViable: true\r\nSiMonProtocolVersion: 2\r\nSiMonPunchthroughEnabled: true", server.GetStream());
			var clientSide = new WebSocketBase();
			WebsocketHandshakeHelper.ClientReadHandshakeInfo(clientSide, client.GetStream());
			logger.Information("Client got service {0}, protocol version {1}", clientSide.WebSocketServiceID, clientSide._partnerWebsocketVersion);

			// The client's own endpoint is its local one, and its remote one is the address the
			// server sees it connecting from.
			var punchthrough = new clsPunchThroughHelper(args[0], (IPEndPoint)client.Client.LocalEndPoint, (IPEndPoint)server.Client.RemoteEndPoint);
			punchthrough.SetStep2("client-1");
			// The host endpoints mirror step 1: the server's local endpoint, and the server
			// address as seen from the client.
			punchthrough.SetStep3("host-1", (IPEndPoint)server.Client.LocalEndPoint, (IPEndPoint)client.Client.RemoteEndPoint);
			punchthrough.SetStep4();
			var copy = clsPunchThroughHelper.Deserialize<clsPunchThroughHelper>(clsPunchThroughHelper.Serialize(punchthrough));
			logger.Information("{0}", copy.GetFormatedInfo());

			client.Close();
			server.Close();
			listener.Stop();
		}
	}
}
