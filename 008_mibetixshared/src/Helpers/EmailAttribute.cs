/*
 * Validation attribute that requires the whole value to match name@domain, followed by a dot and
 * at least two letters.
 */
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.Helpers
{
    public class EmailAttribute : RegularExpressionAttribute
    {
        public EmailAttribute() : base("[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,}")
        {
            ErrorMessage = "Please provide a valid email address";
        }
    }
}
