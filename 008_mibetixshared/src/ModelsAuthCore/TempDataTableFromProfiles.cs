/*
 * Mirrors one profile row: integer ProfileID, user name, optional Guid user ID, application name,
 * anonymous flag and two nullable timestamps.
 */
using System;

namespace mibetix.shared.ModelsAuthCore;

public partial class TempDataTableFromProfiles
{
    public int ProfileID { get; set; }

    public string UserName { get; set; }

    public Guid? UserID { get; set; }

    public string ApplicationName { get; set; }

    public bool? IsAnonymous { get; set; }

    public DateTime? LastActivity { get; set; }

    public DateTime? LastUpdated { get; set; }
}
