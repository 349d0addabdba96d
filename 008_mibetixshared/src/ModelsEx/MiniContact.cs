/*
 * Holds a customer contact's ID, full name, phone and email as plain settable values.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniContact
    {
        public int CustomerContactID { get; set; }
        public String FullName { get; set; }
        public String Phone { get; set; }
        public String Email { get; set; }
    }
}
