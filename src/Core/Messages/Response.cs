/*
 * Result envelope for service operations: a success flag, an optional error message and the broken
 * validation rules.
 */
using Shared.Domain;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Messages
{
    [DataContract]
    public class Response
    {
        /// <summary>
        /// The default starts unsuccessful with an empty rule list, so success must be set
        /// explicitly.
        /// </summary>
        public Response() : this(false, new List<ValidationRule>()) { }
        public Response(bool success, List<ValidationRule> brokenRules) : this(success, brokenRules, null) { }
        public Response(bool success, List<ValidationRule> brokenRules, string errorMessage)
        {
            Success = success;
            // The caller's list is stored by reference, so later changes to it show up here.
            BrokenRules = brokenRules;
            ErrorMessage = errorMessage;
        }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public List<ValidationRule> BrokenRules { get; set; }
    }
}
