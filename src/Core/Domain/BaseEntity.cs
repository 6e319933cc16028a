/*
 * Base for validated entities keyed by an identifier of type TId. Validate runs the
 * data-annotation attributes on the concrete object and turns each failure into a ValidationRule
 * in BrokenRules. Equality and hashing depend only on the runtime type and Id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace Core.Domain
{
    [DataContract]
    public abstract class BaseEntity<TId> : IBaseEntity<TId>
    {
        public abstract TId Id { get; set; }

        public BaseEntity()
        {
            BrokenRules = new List<Shared.Domain.ValidationRule>();
        }

        public virtual List<Shared.Domain.ValidationRule> BrokenRules { get; set; }

        public virtual bool Validate()
        {
            // Clearing first stops repeated calls from piling up stale failures.
            BrokenRules.Clear();
            var results = new List<ValidationResult>();
            var context = new ValidationContext(this, serviceProvider: null, items: null);
            // Passing true checks every validation attribute, not only Required.
            Validator.TryValidateObject(this, context, results, true);
            // First throws if a result names no member.
            foreach (var result in results)
                BrokenRules.Add(new Shared.Domain.ValidationRule(result.MemberNames.First(), result.ErrorMessage));

            return (BrokenRules.Count == 0);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check makes two different derived types with the same Id unequal.
            if (obj == null || GetType() != obj.GetType()) return false;
            var other = obj as IBaseEntity<TId>;

            return Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            // Hashing Id alone matches Equals, so equal entities share a hash code.
            return Id.GetHashCode() ;
        }
    }
}
