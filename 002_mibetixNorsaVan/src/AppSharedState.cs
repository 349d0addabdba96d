/*
 * Holds an optional callback for back-button presses that other code can set and invoke.
 */
using mibetix.shared;

namespace mibetix.NorsaVan;

public class AppSharedState : IAppSharedStateInterface
{
    public Action? BackButtonPressed { get; set; }
}
