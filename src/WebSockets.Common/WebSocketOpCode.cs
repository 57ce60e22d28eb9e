/*
 * Four-bit frame opcodes; the unlisted values 3 to 7 and 11 to 15 are reserved.
 */
namespace WebSockets.Common
{
	public enum WebSocketOpCode
	{
		ContinuationFrame = 0,
		TextFrame = 1,
		BinaryFrame = 2,
		ConnectionClose = 8,
		Ping = 9,
		Pong = 10
	}
}
