namespace WebSockets.Common
{
	/// <summary>
	/// Type of the client on a websocket connection.
	/// </summary>
	public enum enumSimonTyp
	{
		/// <summary>
		/// ServerReadHandshakeInfo sets Host or Viewer from IsHost.
		/// </summary>
		Unknown = 0,
		Viewer = 1,
		Host = 2,
		Config = 3
	}
}
