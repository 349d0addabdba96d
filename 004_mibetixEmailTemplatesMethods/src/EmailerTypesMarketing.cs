using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    /// <summary>
    /// Marketing email variants. Inserting a member shifts the numeric value of those after it.
    /// </summary>
    public enum EmailerTypesMark
    {
        marketing1,
        marketing2,
        marketing3,
        marketing4,
        marketing5,
        marketing6,
        marketing7,
    }

    /// <summary>
    /// The desktop app emails: desktop1 (0) is the full login email; DesktopAppQRSpecific is the short "Try the
    /// Desktop App" link the estimates list sends, which DesktopApp renders without the greeting and login rows.
    /// </summary>
    public enum DektopTypesMark
    {
        desktop1,
        DesktopAppQRSpecific
    }
}
