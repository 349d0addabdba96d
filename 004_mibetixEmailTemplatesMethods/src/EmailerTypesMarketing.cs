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
    /// Holds a single desktop variant; its value is 0.
    /// </summary>
    public enum DektopTypesMark
    {
        desktop1
    }
}
