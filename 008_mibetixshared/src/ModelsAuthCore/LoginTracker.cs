/*
 * Plain data holder for one login record: an identifier, a username, two optional timestamps and a
 * flag, with no logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class LoginTracker
    {
        public LoginTracker()
        {
        }
        [Required]
        public long UserLoginTrackerID { get; set; }

        public string Username { get; set; }

        public DateTime? LastLoginDate { get; set; }

        public DateTime? UserCreationDate { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null and is distinct from false.
        /// </summary>
        public bool? IsLogout { get; set; }
    }
}
