/*
 * Declares one settable Action property through which a back-press callback is shared.
 */
using System;

namespace mibetix.shared
{
    public interface IAppSharedStateInterface
    {
        Action BackButtonPressed { get; set; }
    }
 
}
