/*
 * Tests how both handshake readers fill a WebSocketBase from header text. The server side is
 * checked for every field, for its defaults when headers are missing, and for the "^" marker. The
 * client side is checked for the service ID and the partner flags. The German culture is set so
 * decimal parsing must not depend on the current culture.
 */
using System.Globalization;
using System.IO;
using System.Text;
using WebSockets.Common;
using Xunit;

namespace WebSockets.Common.Tests
{
	public class WebsocketHandshakeHelperTests
	{
		private static WebSocketBase ServerRead(string header)
		{
			var socket = new WebSocketBase();
			// The blank line is appended so the reader finds the end of the header; without it the
			// header reads as empty.
			WebsocketHandshakeHelper.ServerReadHandshakeInfo(socket, new MemoryStream(Encoding.UTF8.GetBytes(header + "\r\n\r\n")));
			return socket;
		}

		[Fact]
		public void ServerReadsTheClientsUpgradeRequest()
		{
			// de-DE writes decimals with a comma, so 2.5 is read correctly only if parsing ignores
			// the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			var socket = ServerRead("GET / HTTP/1.1\r\nNetwork: Office\r\nIsHost: true\r\nSubscriptions: a,b\r\n" +
				"SplitMessageViable: true\r\nSiMonProtocolVersion: 2.5\r\nSiMonPunchthroughEnabled: true\r\nSiMonAllowedCrossNetworks: N1|N2");

			Assert.Equal("Office", socket.Network);
			Assert.True(socket.IsHost);
			Assert.Equal(enumSimonTyp.Host, socket.mySimonClientTyp);
			// Subscriptions are split on commas.
			Assert.Equal(new[] { "a", "b" }, socket.Subscriptions);
			Assert.True(socket._partnerSplitMessageViable);
			Assert.Equal(2.5, socket._partnerWebsocketVersion);
			Assert.True(socket._partnerpunchthroughenabled);
			// Allowed networks are split on the pipe character.
			Assert.Equal(new[] { "N1", "N2" }, socket._partnerallowedsourcenetworks);
		}

		[Fact]
		public void ServerDefaultsToViewerAndAnyNetworkAndTakesCaretAsNone()
		{
			var socket = ServerRead("GET / HTTP/1.1\r\nNetwork: Office");
			// Without IsHost the client type defaults to Viewer, and without
			// SiMonAllowedCrossNetworks the allowed list is the single entry "*".
			Assert.Equal(enumSimonTyp.Viewer, socket.mySimonClientTyp);
			Assert.Equal(new[] { "*" }, socket._partnerallowedsourcenetworks);

			// "^" yields an empty list of allowed networks.
			Assert.Empty(ServerRead("GET / HTTP/1.1\r\nSiMonAllowedCrossNetworks: ^")._partnerallowedsourcenetworks);
		}

		[Fact]
		public void ClientReadsTheServersAnswer()
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			var socket = new WebSocketBase();
			// With a null stream, the reader parses the header text passed as its third argument.
			WebsocketHandshakeHelper.ClientReadHandshakeInfo(socket, null, "HTTP/1.1 101 Switching Protocols\r\nWebSocketServiceID: S1\r\n" +
				"SplitMessageViable: true\r\nSiMonProtocolVersion: 3.5\r\nSiMonPunchthroughEnabled: true\r\n\r\n");

			Assert.Equal("S1", socket.WebSocketServiceID);
			Assert.True(socket._partnerSplitMessageViable);
			Assert.Equal(3.5, socket._partnerWebsocketVersion);
			Assert.True(socket._partnerpunchthroughenabled);
		}
	}
}
