/*
 * Registration input made of LoginModel plus confirmpwd. confirmpwd is required and must equal the
 * property named "password", and the given messages are reported on failure.
 */
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsEx
{
    public class RegModel : LoginModel
    {
        [Required(ErrorMessage = "Confirm password is required.")]
        [DataType(DataType.Password)]
        [Compare("password", ErrorMessage = "Password and confirm password do not match.")]
        public string confirmpwd { get; set; }
    }
}
