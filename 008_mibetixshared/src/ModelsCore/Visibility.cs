/*
 * Byte-backed visibility states, numbered Visible 0, Hidden 1 and Collapsed 2.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public enum Visibility : Byte
    {
       Visible ,
        Hidden ,
        Collapsed,
    }
}
