using System.ComponentModel.DataAnnotations;

namespace mibetix.auth
{
    /// <summary>
    /// A new account as the sign-up form posts it to accounts/registration.
    /// </summary>
    public class UserForRegistrationDto
    {
        [Required(ErrorMessage = "Please enter your email")]
        [EmailAddress(ErrorMessage = "Please enter a valid email")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Please enter a password")]
        public string Password { get; set; }

        [Compare(nameof(Password), ErrorMessage = "The passwords do not match")]
        public string ConfirmPassword { get; set; }
    }
}
