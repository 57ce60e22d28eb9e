/*
 * Reads and writes the plain-text HTTP header of a WebSocket handshake over a raw stream, using
 * UTF-8 in both directions.
 */
using System;
using System.IO;
using System.Text;
using WebSockets.Exceptions;

namespace WebSockets.Common
{
	public class HttpHelper
	{
		public static string ReadHttpHeader(Stream stream)
		{
			int streamReadLength = 16384;

			byte[] headerByteBuffer = new byte[streamReadLength];

			var data = string.Empty;
			int totalBytesRead = 0;
			int bytesRead = 0;
			do
			{
				// The header and its terminator must fit in 16384 bytes; if the buffer fills
				// without a blank line, this throws.
				if (totalBytesRead >= streamReadLength)
				{
					throw new EntityTooLargeException("Http header message too large to fit in buffer (16KB)");
				}

				bytesRead = stream.Read(headerByteBuffer, totalBytesRead, streamReadLength - totalBytesRead);
				totalBytesRead += bytesRead;

				// The whole buffer is decoded again after each read, so the terminator is found
				// even when it is split across reads; any bytes read past it are returned as well.
				data = Encoding.UTF8.GetString(headerByteBuffer, 0, totalBytesRead);
				if (data.Contains("\r\n\r\n"))
				{
					return data;
				}
			} while (bytesRead > 0);

			// The stream ended before a blank line arrived.
			return string.Empty;
		}
        
        public static void WriteHttpHeader(string response, Stream stream)
		{
			// adds an extra CRLF to terminate the HTTP response
			response = response.Trim() + "\r\n\r\n";
			var responseBytes = Encoding.UTF8.GetBytes(response);
			stream.Write(responseBytes, 0, responseBytes.Length);
		}

	}
}
