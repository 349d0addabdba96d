/*
 * Declares a two-value enum separating a new request from an updated one.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    public enum EmailerTypesQR
    {
        NewRequest,
        UpdateRequest,
    }
}
