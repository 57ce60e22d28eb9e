/*
 * Exception carrying only a message, thrown when a read HTTP header exceeds its size limit.
 */
using System;

namespace WebSockets.Exceptions
{
	public class EntityTooLargeException : Exception
	{
		public EntityTooLargeException(string message) : base(message)
		{
		}
	}
}
