/*
 * Declares three sub outcomes with the same names and numeric values as EmailerTypes' first three
 * members.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    public enum EmailerTypesSubSub
    {
        AcceptedSub,
        DeclinedSub,
        SubmittedSub,
    }
}
