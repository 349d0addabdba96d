/*
 * Pairs a role name with an application name and has no key property of its own.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Roles
    {        
        public string Rolename { get; set; }
        public string ApplicationName { get; set; }
    }
}
