/*
 * Defines an ApplicationException subclass with no members of its own beyond the usual
 * constructors: empty, message, message with inner exception, and serialization.
 */
using System;
using System.Runtime.Serialization;

namespace mibetix.shared.Services.SMS
{
    public class RestClientException : ApplicationException
    {
        public RestClientException()
        {
        }

        public RestClientException(string message) : base(message)
        {
        }

        public RestClientException(string message, Exception inner) : base(message, inner)
        {
        }

        protected RestClientException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
