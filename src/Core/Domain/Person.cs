/*
 * An entity with an int key whose first and last names are both marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Domain
{
    public class Person : BaseEntity<int>
    {
        public override int Id { get; set; }

        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }
    }
}
