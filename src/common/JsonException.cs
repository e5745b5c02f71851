/*
 * Exception type for JSON errors, derived from SystemException, with the usual constructor set.
 */
using System;
using System.Runtime.Serialization;

namespace torverix.common {
	[Serializable]
	public class JsonException : SystemException {
		public JsonException() {}
		public JsonException(string message) : base(message) {}
		public JsonException(string message, Exception inner) : base(message, inner) {}
		/// <summary>
		/// Deserialization constructor for the Serializable pattern.
		/// </summary>
		protected JsonException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	
}
