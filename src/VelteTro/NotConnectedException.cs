using System;
using System.IO;

namespace VelteTro {
	/// <summary>An <see cref="IOException"/> thrown when the module couldn't be connected.</summary>
	public class NotConnectedException : IOException {
		/// <summary>Initializes a new instance of <see cref="NotConnectedException"/>.</summary>
		public NotConnectedException() : base() { }
		/// <summary>Initializes a new instance of <see cref="NotConnectedException"/> with an error message.</summary>
		/// <param name="message">The error message.</param>
		public NotConnectedException(string message) : base(message) { }
		/// <summary>Initializes a new instance of <see cref="NotConnectedException"/> with an error message and a reference to the exception that caused it.</summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The exception that caused the current exception.</param>
		public NotConnectedException(string message, Exception innerException) : base(message, innerException) { }
	}
}
