/*
 * Defines the shapes for login, the forgotten-password email request, the password reset and the
 * login response. Their data annotations are checked by validators that honour them. Required and
 * EmailAddress reject missing or malformed values, while DataType.Password only marks a field as a
 * password.
 */
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsEx
{
    public class ForgotPasswordRequestReset
    {
        [Required]
        [DataType(DataType.Password)]
        public string? Password { get; set; }
    }
    public class ForgotPasswordRequest
    {
        [Required]
        [EmailAddress]
        public string? Email { get; set; }
    }

    public class LoginResult
    {
        public string? message { get; set; }
        public string? email { get; set; }
        public string? jwtBearer { get; set; }
        /// <summary>
        /// The login outcome. The message, email and jwtBearer fields may each be null.
        /// </summary>
        public bool success { get; set; }
    }

    public class LoginModel
    {
        [Required(ErrorMessage = "Email is required")]
        [EmailAddress(ErrorMessage = "Invalid email address")]
        public string? email { get; set; }
        /// <summary>
        /// Unlike email, password carries no Required attribute, so annotation validation accepts a
        /// missing password.
        /// </summary>
        [DataType(DataType.Password)]
        public string? password { get; set; }
    }
}
