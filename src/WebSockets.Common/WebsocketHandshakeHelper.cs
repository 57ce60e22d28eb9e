/*
 * Parses the opening HTTP header of a WebSocket handshake and copies its custom fields onto the
 * connection object, with one method for each side. Both methods read the header from the stream
 * only when no header text is passed in, and then pull out each field with a regex. The client
 * side takes the service ID and the partner's capabilities. The server side also takes the
 * network, the host role, the subscriptions and the partner's allowed source networks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace WebSockets.Common
{
	/// <summary>
	/// Helper for Handshake
	/// </summary>
	public class WebsocketHandshakeHelper
	{
     
        public static void ClientReadHandshakeInfo(WebSocketBase myWebsocketObj, Stream stream, string optionalHeader = "")
        {
            var header = optionalHeader;
            if (string.IsNullOrWhiteSpace(header))
            {
                header = HttpHelper.ReadHttpHeader(stream);
            }

            var response = GetValue(header, "Sec-WebSocket-Accept: (.*)");

            // Handshake Server - Service
            var webSocketServiceID = GetValue(header, "WebSocketServiceID: (.*)");
            myWebsocketObj.WebSocketServiceID = webSocketServiceID;

            // A missing or unparsable field makes TryParse write false or 0.0 to the field,
            // replacing any earlier value; the version is parsed with the invariant culture, so
            // 1.5 needs a dot.
            Boolean.TryParse(GetValue(header, "SplitMessageViable: (.*)"), out myWebsocketObj._partnerSplitMessageViable);
            Double.TryParse(GetValue(header, "SiMonProtocolVersion: (.*)"), NumberStyles.Float, CultureInfo.InvariantCulture, out myWebsocketObj._partnerWebsocketVersion);
            Boolean.TryParse(GetValue(header, "SiMonPunchthroughEnabled: (.*)"), out myWebsocketObj._partnerpunchthroughenabled);
        }
        
        public static void ServerReadHandshakeInfo(WebSocketBase myWebsocketObj, Stream stream, string optionalHeader = "")
        {
            var header = optionalHeader;
            if (string.IsNullOrWhiteSpace(header))
            {
                header = HttpHelper.ReadHttpHeader(stream);
            }

            var key = GetValue(header, "Sec-WebSocket-Key: (.*)");
            var network = GetValue(header, "Network: (.*)");
            myWebsocketObj.Network = network;

            var _isHost = false;
            Boolean.TryParse(GetValue(header, "IsHost: (.*)"), out _isHost);
            myWebsocketObj.IsHost = _isHost;
            // Any IsHost value other than true, including a missing one, makes the client a
            // Viewer.
            if (myWebsocketObj.IsHost) myWebsocketObj.mySimonClientTyp = enumSimonTyp.Host;
            else myWebsocketObj.mySimonClientTyp = enumSimonTyp.Viewer;

            var subscriptionResult = GetValue(header, "Subscriptions: (.*)");
            // Appends without clearing the list; a missing header still adds one empty entry, and
            // a,b adds a and b.
            myWebsocketObj.Subscriptions.AddRange(subscriptionResult.Split(new string[] { "," }, StringSplitOptions.None));

            Boolean.TryParse(GetValue(header, "SplitMessageViable: (.*)"), out myWebsocketObj._partnerSplitMessageViable);
            Double.TryParse(GetValue(header, "SiMonProtocolVersion: (.*)"), NumberStyles.Float, CultureInfo.InvariantCulture, out myWebsocketObj._partnerWebsocketVersion);

            Boolean.TryParse(GetValue(header, "SiMonPunchthroughEnabled: (.*)"), out myWebsocketObj._partnerpunchthroughenabled);

            // An empty or missing value means any network (*), a lone ^ means none, and otherwise
            // a|b||c adds a, b and c.
            var allowedNetworkResult = GetValue(header, "SiMonAllowedCrossNetworks: (.*)");
            string anyNetwork = "*", noNetwork = "^";
            if (string.IsNullOrEmpty(allowedNetworkResult))
            {
                myWebsocketObj._partnerallowedsourcenetworks.Add(anyNetwork);
            }
            else if (allowedNetworkResult == noNetwork) { }
            else
            {
                string[] allowedNetworks = allowedNetworkResult.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                myWebsocketObj._partnerallowedsourcenetworks.AddRange(allowedNetworks);
            }
        }

        /// <summary>
        /// Unanchored, case-sensitive search that returns the first capture trimmed, which removes
        /// the trailing carriage return; a missing field gives an empty string, never null.
        /// </summary>
        private static string GetValue(string header, string regexPattern)
        {
            var regex = new Regex(regexPattern);
            var match = regex.Match(header);
            var response = match.Groups[1].Value.Trim();
            return response;
        }
    }
}
