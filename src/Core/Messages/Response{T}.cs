/*
 * Response envelope that also carries a typed Value.
 */
using System.Runtime.Serialization;

namespace Core.Messages
{
    [DataContract]
    public class Response<T> : Response
    {
        /// <summary>
        /// Implicitly runs the base default, so even with a value Success starts false.
        /// </summary>
        public Response(T value)
        {
            Value = value;
        }

        public Response()
        {

        }

        [DataMember]
        public T Value { get; set; }        
    }
}
