using System;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// Information exception.
	/// </summary>
	public class IdeaInformationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IdeaInformationException"/> class.
		/// </summary>
		public IdeaInformationException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IdeaInformationException"/> class.
		/// </summary>
		/// <param name="message">message<see cref="string"/>.</param>
		public IdeaInformationException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IdeaInformationException"/> class.
		/// </summary>
		/// <param name="message">message<see cref="string"/>.</param>
		/// <param name="innerException">innerException<see cref="Exception"/>.</param>
		public IdeaInformationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
