/*
 * Holds one user account record keyed by a Guid UserID: identity and contact fields, sign-in and
 * lockout counters, token fields and pending new values. The constructor starts Profiles as an
 * empty list, so a newly built user can have profiles added without a null check. Profiles is
 * virtual, so a subclass can override how the collection is supplied.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users
    {
        public Users()
        {
            Profiles = new List<Profiles>();
        }

        public Guid UserID { get; set; }
        public string Username { get; set; }
        public string ApplicationName { get; set; }
        public string Email { get; set; }
        public string Comment { get; set; }
        public string Password { get; set; }
        public string PasswordQuestion { get; set; }
        public string PasswordAnswer { get; set; }
        /// <summary>
        /// Every value-type member except UserID is nullable, so null (never set) stays distinct
        /// from false, zero or a real time, and readers must handle all three states.
        /// </summary>
        public bool? IsApproved { get; set; }
        public DateTime? LastActivityDate { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime? LastPasswordChangedDate { get; set; }
        public DateTime? CreationDate { get; set; }
        public bool? IsOnLine { get; set; }
        public bool? IsLockedOut { get; set; }
        public DateTime? LastLockedOutDate { get; set; }
        /// <summary>
        /// Each failure count is paired with the start time of its window, so the count alone says
        /// nothing about when the failures began.
        /// </summary>
        public int? FailedPasswordAttemptCount { get; set; }
        public DateTime? FailedPasswordAttemptWindowStart { get; set; }
        public int? FailedPasswordAnswerAttemptCount { get; set; }
        public DateTime? FailedPasswordAnswerAttemptWindowStart { get; set; }
        public int? OnlyOneMobileJobVisible { get; set; }
        public Guid? ERPRef { get; set; }
        public DateTime? LastUpdated { get; set; }
        /// <summary>
        /// The refresh token carries both a creation and an expiry time, while the reset token
        /// below carries only an expiry.
        /// </summary>
        public string RefreshToken { get; set; }
        public DateTime? RefreshTokenCreated { get; set; }
        public DateTime? RefreshTokenExpires { get; set; }
        public bool? ViewUp { get; set; }
        public bool? ViewDown { get; set; }
        public string ResetToken { get; set; }
        public DateTime? ResetTokenExpires { get; set; }
        /// <summary>
        /// NewPassword and NewEmail are separate from Password and Email, so setting them leaves
        /// the current values unchanged.
        /// </summary>
        public string NewPassword { get; set; }
        public string NewEmail { get; set; }

        public virtual ICollection<Profiles> Profiles { get; set; }
    }
}
