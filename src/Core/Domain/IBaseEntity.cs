/*
 * Entity contract: an identifier of type TId, plus Validate, which fills BrokenRules.
 */
using Shared.Domain;
using System.Collections.Generic;

namespace Core.Domain
{
    public interface IBaseEntity<TId>
    {
        TId Id { get; set; }
        List<ValidationRule> BrokenRules { get; set; }

        bool Validate();
    }
}
