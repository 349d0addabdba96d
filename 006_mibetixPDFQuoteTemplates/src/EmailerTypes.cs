/*
 * Same six values as the Basic enum, declared in the parent namespace.
 */
namespace mibetix.PDFQuoteTemplates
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
