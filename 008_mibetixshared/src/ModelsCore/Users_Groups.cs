/*
 * Links a user Guid to a group through GroupID, with a required Group navigation.
 */
namespace mibetix.shared.ModelsCore;

public class Users_Groups
{
    public long UserGroupsID { get; set; }

    public Guid UserID { get; set; }

    public int GroupID { get; set; }

    public virtual Groups Group { get; set; } = null!;
}
