/*
 * Declares an enum of five alert email kinds, numbered 0 to 4 in the order listed.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    public enum EmailerTypesAlerts
    {
        BeforeDue,
        Reminder,
        MinStock,
        ReorderStock,
        General,
    }
}
