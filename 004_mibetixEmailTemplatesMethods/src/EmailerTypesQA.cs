/*
 * Names accepted and declined outcomes for Quote and Prop as four enum values.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    public enum EmailerTypesQA
    {
        AcceptedQuote,
        DeclinedQuote,
        AcceptedProp,
        DeclinedProp
    }
}
