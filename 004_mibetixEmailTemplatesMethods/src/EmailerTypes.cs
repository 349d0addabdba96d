using Microsoft.AspNetCore.Components;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.EmailTemplatesMethods
{
    /// <summary>
    /// Extends the three subcontractor outcomes with reopened and client-side results. Its first
    /// three values match EmailerTypesSubSub numerically.
    /// </summary>
    public enum EmailerTypes
    {
        AcceptedSub,
        DeclinedSub,
        SubmittedSub,
        ReopenedSub,
        AcceptedClientSub,
        DeclinedClientSub,
        // The quote document itself: MasterBasic's default emailType.
        Quote,
        // AcceptSubs' name for AcceptedSub: "has accepted your quote request" (AcceptSubsForSub shows AcceptedSub so).
        NewSubSubmit = AcceptedSub
    }
}
