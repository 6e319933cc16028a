/*
 * Person data sent through IPersonService, made of an integer Id and the first and last names.
 */
using System.Runtime.Serialization;

namespace Core.Dtos
{
    [DataContract]
    public class PersonDto : BaseDto<int>
    {
        [DataMember]
        public override int Id { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }         
    }
}
