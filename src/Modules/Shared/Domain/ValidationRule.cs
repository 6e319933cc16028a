/*
 * Describes a validation rule as a property name, rule text and optional regex, serializable by
 * data contract or binary serialization; an extension joins the rules' texts into one string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;

namespace Shared.Domain
{
    [DataContract]
    [Serializable]
    public class ValidationRule
    {
        [DataMember]
        public string PropertyName;
        [DataMember]
        public string Rule;
        [DataMember]
        public Regex RegularExpression;

        public ValidationRule()
        {

        }

        public ValidationRule(string propertyName, string rule)
        {
            PropertyName = propertyName;
            Rule = rule;
        }

        public ValidationRule(string propertyName, string rule, Regex regex)
        {
            PropertyName = propertyName;
            Rule = rule;
            RegularExpression = regex;
        }
    }

    /// <summary>
    /// List has no ToString overload taking a string, so a call with a separator binds to this
    /// extension.
    /// </summary>
    public static class ValidationRuleExtension
    {
        /// <summary>
        /// Chains rules into a string of 1 item or more, each followed by separator.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string ToString(this List<ValidationRule> list, string separator)
        {
          var sb = new StringBuilder();
            // With rules "A" and "B" and separator ", " the result is "A, B, ", trailing separator
            // included; a null list and an empty list both give an empty string.
            if (list != null)
            {
                foreach (var rule in list)
                {
                    sb.Append(rule.Rule);
                    sb.Append(separator);
                }
                return sb.ToString();
            }
            return string.Empty;

        }
    }
}
