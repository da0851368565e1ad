/*
 * An exception subclass that adds no members and only passes a message, an inner exception or
 * serialization data to Exception's constructors.
 */
using System;
using System.Runtime.Serialization;
using Bomber;

namespace Bomber.MELRATRATools
{
    [Serializable]
    public class MELRATRAGameDebugException:Exception
    {
        public MELRATRAGameDebugException() { }
        public MELRATRAGameDebugException(string message) : base(message) { }
        public MELRATRAGameDebugException(string message, Exception innerException) : base(message, innerException) { }
        protected MELRATRAGameDebugException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
