/*
 * Plain holder for what a handshake reads. The server-side reader fills network, host flag, client
 * type and subscriptions, and the client-side reader fills the service ID.
 */
using System.Collections.Generic;

namespace WebSockets.Common
{
	/// <summary>
	/// A websocket connection as the handshake describes it.
	/// </summary>
	public class WebSocketBase
	{
		public string WebSocketServiceID { get; set; }

		public string Network { get; set; }

		public bool IsHost { get; set; }

		public enumSimonTyp mySimonClientTyp { get; set; }

		/// <summary>
		/// Get-only, so readers add to this list rather than replacing it.
		/// </summary>
		public List<string> Subscriptions { get; } = new List<string>();

		/// <summary>
		/// Fields prefixed _partner hold what the other end announced in its headers.
		/// </summary>
		public bool _partnerSplitMessageViable;
		public double _partnerWebsocketVersion;
		public bool _partnerpunchthroughenabled;
		public List<string> _partnerallowedsourcenetworks = new List<string>();
	}
}
