/*
 * Declares an empty component subclass with no members of its own.
 */
namespace mibetix.Administration
{
    public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
    {
    }
}
