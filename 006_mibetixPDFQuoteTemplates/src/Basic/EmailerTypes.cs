/*
 * Declares six enum values: accepted, declined, submitted, reopened, and two client variants.
 */
namespace mibetix.PDFQuoteTemplates.Basic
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
