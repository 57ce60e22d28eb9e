/*
 * Tests HttpHelper reading and writing headers on in-memory streams, including the size limit and
 * a stream that ends early.
 */
using System.IO;
using System.Text;
using WebSockets.Common;
using WebSockets.Exceptions;
using Xunit;

namespace WebSockets.Common.Tests
{
	public class HttpHelperTests
	{
		private static MemoryStream StreamOf(string text)
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(text));
		}

		[Fact]
		public void ReadHttpHeaderReturnsTheHeaderThroughTheBlankLine()
		{
			var header = "GET / HTTP/1.1\r\nNetwork: A\r\n\r\n";
			Assert.Equal(header, HttpHelper.ReadHttpHeader(StreamOf(header)));
		}

		[Fact]
		public void ReadHttpHeaderRejectsAHeaderOver16KBAndGivesEmptyWhenTheStreamEndsFirst()
		{
			// 20000 characters with no blank line exceed the 16 KB limit before any terminator is
			// found.
			Assert.Throws<EntityTooLargeException>(() => HttpHelper.ReadHttpHeader(StreamOf(new string('a', 20000))));
			// A header that lacks its final blank line yields an empty string, not the partial
			// text.
			Assert.Equal(string.Empty, HttpHelper.ReadHttpHeader(StreamOf("GET / HTTP/1.1\r\nNetwork: A\r\n")));
		}

		[Fact]
		public void WrittenHeaderIsReadBack()
		{
			var stream = new MemoryStream();
			HttpHelper.WriteHttpHeader("GET / HTTP/1.1\r\nNetwork: A\r\nIsHost: true", stream);
			stream.Position = 0;
			// The written header comes back with "\r\n\r\n" appended, so WriteHttpHeader adds the
			// terminating blank line itself.
			Assert.Equal("GET / HTTP/1.1\r\nNetwork: A\r\nIsHost: true\r\n\r\n", HttpHelper.ReadHttpHeader(stream));
		}
	}
}
