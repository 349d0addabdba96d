/*
 * Declares a flat set of event-reporting calls, one per tracked user action or screen, and each
 * takes only the username and returns nothing. No payload beyond the username travels with any
 * call, so the method name alone tells the implementer which event happened. A caller gets no
 * result or failure signal back, so reporting cannot change the caller's flow. Adding an event
 * means adding a method here and to every implementing class.
 */
namespace mibetix.shared
{
    public interface IFireBaseService
    {
        void callTutorialStart(string username);
        void callTutorialCreateEstimate(string username);
        void callPurchaseScreen(string username);
        void callTutorialAddItem(string username);
        void callQuoteView(string username);
        /// <summary>
        /// The three sign-up calls differ only by the account kind in their names, not by an
        /// argument.
        /// </summary>
        void callsign_up_Renovator(string username);
        void callsign_up_Builder(string username);
        void callsign_up_Trade(string username);

        void callTutorialBrowse(string username);
        void callTutorialNewLine(string username);
        void callTutorialOpenPage(string username);
        void callNewUser(string username);

    

        /// <summary>
        /// Purchase success and failure are two separate calls rather than one call with a status
        /// flag.
        /// </summary>
        void callPurchase(string username);
        void callPurchaseFail(string username);

        void callActivate(string username);
        void callOpenPartsEstimate(string username);
        void callFinishTradeSelect(string username);
        void callFinishMaterialSelect(string username);
        void callTutorialCreateInvoice(string username);
        void callEmailQuotetoClient(string username);
        void callPrintQuote(string username);
        void callPreviewProposal(string username);
        void callPreviewQuote(string username);
        void callEditQuote(string username);
        void callEditProposal(string username);

        void callCreateTemplate(string username);
        void callCreateInvoiceFromQuote(string username);
        void callViewInvoiceFromQuote(string username);
        void callViewPaymentSchedFromQuote(string username);
        void callUploadPlanFromQuote(string username);

        void callAICostFromQuote(string username);
        void callBrowseFromPart(string username);
        void addTradeFromQuote(string username);

        void emailLinkDesktop(string username);

        void paymentButtonPress(string username);
    }
}
