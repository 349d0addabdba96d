/*
 * Holds one nullable admin flag, where null means the flag was not supplied.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniUserAdmin
    {
        public bool? isAdmin { get; set; }

    }
}
