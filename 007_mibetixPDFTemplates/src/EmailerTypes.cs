/*
 * Lists the six kinds of emailer notification. The Basic namespace has a separate enum with the
 * same members in the same order, so an int cast maps each value to its counterpart.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using System.Text.Json;
using System.Text.Json.Nodes;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Global;
using Microsoft.JSInterop;
using mibetix.shared;
using System.Net.Http.Json;
using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace mibetix.PDFTemplates
{
    public enum EmailerTypes
    {
        AcceptedSub,
        DeclinedSub,
        SubmittedSub,
        ReopenedSub,
        AcceptedClientSub,
        DeclinedClientSub
    }
}
