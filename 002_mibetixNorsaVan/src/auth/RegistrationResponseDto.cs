using System.Collections.Generic;

namespace mibetix.auth
{
    /// <summary>
    /// The back end's answer to a registration: success, or the reasons it was refused.
    /// </summary>
    public class RegistrationResponseDto
    {
        public bool IsSuccessfulRegistration { get; set; }
        public IEnumerable<string> Errors { get; set; }
    }
}
