/*
 * Serializable base for transfer objects, where each subclass supplies its own Id of type TId.
 */
using System.Runtime.Serialization;

namespace Core.Dtos
{
    [DataContract]
    public abstract class BaseDto<TId>
    {
        [DataMember]
        public abstract TId Id { get; set; }
    }
}
