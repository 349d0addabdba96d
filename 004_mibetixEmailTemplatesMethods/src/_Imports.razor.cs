/*
 * Declares an empty component class in the email templates namespace; the using directives above
 * it apply only to this file and add no behavior.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Http;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc;

namespace mibetix.EmailTemplatesMethods
{
    public class _Imports : ComponentBase
    {
    }
}
