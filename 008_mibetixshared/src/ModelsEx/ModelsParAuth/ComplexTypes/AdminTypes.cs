/*
 * Declares AdminTypes, an empty class visible only inside this assembly.
 */
namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes
{
    internal class AdminTypes
    {
    }
}
