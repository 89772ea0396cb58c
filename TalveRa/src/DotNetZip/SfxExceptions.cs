using System;

namespace TalveRa.DotNetZip
{
	/// <summary>
	/// An exception that indicates an incorrect password
	/// </summary>
	public class BadPasswordException : Exception
	{
		/// <summary>
		/// These exception types have only parameterless and message constructors. None of them
		/// accepts an inner exception.
		/// </summary>
		public BadPasswordException() : base() { }
		public BadPasswordException(String message) : base(message) { }
	}

	/// <summary>
	/// An exception for bad reads in zip file extraction.
	/// </summary>
	public class BadReadException : Exception
	{
		public BadReadException() : base() { }
		public BadReadException(String message) : base(message) { }
	}

	/// <summary>
	/// An exception for bad CRCs in zip file extraction.
	/// </summary>
	public class BadCrcException : Exception
	{
		public BadCrcException() : base() { }
		public BadCrcException(String message) : base(message) { }
	}

	/// <summary>
	/// An exception thrown when saving a self-extracting archive fails.
	/// </summary>
	public class SfxGenerationException : Exception
	{
		public SfxGenerationException() : base() { }
		public SfxGenerationException(String message) : base(message) { }
	}

	/// <summary>
	/// An exception to indicate that the stream is not in the proper state when
	/// attempting an operation.
	/// </summary>
	public class BadStateException : Exception
	{
		public BadStateException() : base() { }
		public BadStateException(String message) : base(message) { }
	}
}
