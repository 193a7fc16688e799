namespace TryGdiPlus.Extensions
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents errors in extensions.
	/// </summary>
    [Serializable]
    public class ExtensionPointException : Exception
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionPointException"/> class.
		/// </summary>
        public ExtensionPointException()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionPointException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
        public ExtensionPointException(string message) : base(message)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionPointException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="inner">The inner.</param>
        public ExtensionPointException(string message, Exception inner) : base(message, inner)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensionPointException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ExtensionPointException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
