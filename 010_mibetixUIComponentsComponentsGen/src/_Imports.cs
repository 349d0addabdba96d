/*
 * Empty component class in the library's root namespace, declaring no members.
 */
namespace mibetix.UIComponents;
public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
{
}
