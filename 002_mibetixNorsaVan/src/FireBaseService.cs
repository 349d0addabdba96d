/*
 * Records user actions as Firebase Analytics events on Android, with one public method per action.
 * Every method takes the same path: it puts the username under the key "username" in a one-entry
 * dictionary and copies that entry into an Android Bundle. It then gets the FirebaseAnalytics
 * instance for Platform.CurrentActivity and logs the Bundle under a hard-coded event name. The
 * class has no fields, so calls share no state and may come in any order or repeat. Only
 * callActivate adds a branch, and it logs only when the runtime reports Android or iOS.
 */
using Android.OS;
using Android.Runtime;
using Firebase;
using Firebase.Analytics;

using System;
using System.Collections.Generic;
using Microsoft.Maui.ApplicationModel;
using mibetix.shared;

namespace mibetix.NorsaVan
{
    /// <summary>
    /// Implements the shared IFireBaseService contract. Every public method takes only a username
    /// string and returns void, so callers get no signal whether logging succeeded.
    /// </summary>
    public class FireBaseService : IFireBaseService
    {

        /// <summary>
        /// Logs "tutorial_begin". For username "user1" the event carries one parameter, username =
        /// "user1".
        /// </summary>
        public void callTutorialStart(string username)
        {
            // Each call builds a fresh dictionary, so the single Add never meets a duplicate key.
            // A null username is still accepted, because only dictionary keys must be non-null.
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            // The instance is looked up on every call rather than cached. The Android context is
            // whatever activity MAUI currently tracks.
            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            // Firebase takes event parameters as an Android Bundle, so the .NET dictionary has to
            // be copied into one before logging.
            Bundle bundle = new Bundle();

            // With one entry this loop runs once. Any pair added to the dictionary above would
            // reach the event with no other change.
            foreach (var item in parameters)
            {
                // PutString stores each value as text. The dictionary type limits parameters to
                // strings, so a numeric parameter would need a different Bundle call.
                bundle.PutString(item.Key, item.Value);
            }
            // The event name is the only thing that differs between the methods in this class.
            // Firebase groups events by this exact string, so renaming it splits reports between
            // the old and new names.
            mFirebaseAnalytics.LogEvent("tutorial_begin", bundle);

        }
        /// <summary>
        /// Logs "Purchase_Screen" with a capital P. Firebase treats this as a different event from
        /// the lower-case "purchase" logged by callPurchase.
        /// </summary>
        public void callPurchaseScreen(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("Purchase_Screen", bundle);

        }
        /// <summary>
        /// Logs "tutorial_createestimate", all in lower case, unlike "tutorial_createInvoice" in
        /// callTutorialCreateInvoice.
        /// </summary>
        public void callTutorialCreateEstimate(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_createestimate", bundle);

        }
        /// <summary>
        /// Logs "quote_view", with the username as its only parameter.
        /// </summary>
        public void callQuoteView(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("quote_view", bundle);

        }
        /// <summary>
        /// Logs "sign_up_Renovator". The three sign-up methods differ only in this suffix, so each
        /// account type becomes its own event name rather than a parameter value.
        /// </summary>
        public void callsign_up_Renovator(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("sign_up_Renovator", bundle);

        }
        /// <summary>
        /// Builder counterpart of the sign-up event, logged as "sign_up_Builder".
        /// </summary>
        public void callsign_up_Builder(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("sign_up_Builder", bundle);

        }
        /// <summary>
        /// Trade counterpart of the sign-up event, logged as "sign_up_Trade".
        /// </summary>
        public void callsign_up_Trade(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("sign_up_Trade", bundle);

        }
        /// <summary>
        /// Logs "tutorial_item". The event name does not contain "add" as the method name does, so
        /// reports must be searched by that exact string.
        /// </summary>
        public void callTutorialAddItem(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_item", bundle);

        }
        /// <summary>
        /// Logs "open_parts_screen". The word estimate appears in the method name but not in the
        /// event name.
        /// </summary>
        public void callOpenPartsEstimate(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("open_parts_screen", bundle);

        }

        /// <summary>
        /// Logs "call_finish_trade". Here the "call" prefix is part of the event name itself, while
        /// in most methods it appears only in the method name.
        /// </summary>
        public void callFinishTradeSelect(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("call_finish_trade", bundle);

        }

        /// <summary>
        /// Material twin of callFinishTradeSelect, logged as "call_finish_material".
        /// </summary>
        public void callFinishMaterialSelect(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("call_finish_material", bundle);

        }
        public void callTutorialCreateInvoice(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_createInvoice", bundle);

        }
        /// <summary>
        /// One of the few methods without the call prefix. It logs "payment_Button_Press".
        /// </summary>
        public void paymentButtonPress(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("payment_Button_Press", bundle);

        }
        /// <summary>
        /// Logs "email_Link_Desktop". Only the username goes into the Bundle, with no link or
        /// address.
        /// </summary>
        public void emailLinkDesktop(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("email_Link_Desktop", bundle);

        }
        /// <summary>
        /// The method name says quote but the event name says estimate: "add_Trade_Estimate".
        /// </summary>
        public void addTradeFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("add_Trade_Estimate", bundle);

        }
        /// <summary>
        /// Logs "call_Browse_Estimate_Part", which again has call inside the event name.
        /// </summary>
        public void callBrowseFromPart(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("call_Browse_Estimate_Part", bundle);

        }
        /// <summary>
        /// Logs "view_aiCost_from_Estimate". The mixed-case aiCost segment must match exactly in
        /// any report filter.
        /// </summary>
        public void callAICostFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("view_aiCost_from_Estimate", bundle);

        }
        /// <summary>
        /// Logs "view_uploadPlan_from_Estimate", pairing the Quote in the method name with Estimate
        /// in the event name.
        /// </summary>
        public void callUploadPlanFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("view_uploadPlan_from_Estimate", bundle);

        }
        /// <summary>
        /// Logs "view_paySced_from_Estimate". Report queries must use exactly that string.
        /// </summary>
        public void callViewPaymentSchedFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("view_paySced_from_Estimate", bundle);

        }
        /// <summary>
        /// Logs "view_Invoice_from_Estimate".
        /// </summary>
        public void callViewInvoiceFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("view_Invoice_from_Estimate", bundle);

        }
        /// <summary>
        /// Logs "create_Invoice_from_Estimate". It differs from the view event above only in its
        /// first segment.
        /// </summary>
        public void callCreateInvoiceFromQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("create_Invoice_from_Estimate", bundle);

        }
        /// <summary>
        /// Logs "create_Template".
        /// </summary>
        public void callCreateTemplate(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("create_Template", bundle);

        }
        /// <summary>
        /// Logs "edit_Proposal". Proposal and quote edits go to separate event names, so each can
        /// be counted on its own.
        /// </summary>
        public void callEditProposal(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("edit_Proposal", bundle);

        }
        /// <summary>
        /// Quote side of the edit pair, logged as "edit_Quote".
        /// </summary>
        public void callEditQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("edit_Quote", bundle);

        }
        /// <summary>
        /// Logs "preview_Proposal". It is paired with callPreviewQuote the same way the edit
        /// methods are paired.
        /// </summary>
        public void callPreviewProposal(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("preview_Proposal", bundle);

        }
        /// <summary>
        /// Logs "preview_Quote".
        /// </summary>
        public void callPreviewQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("preview_Quote", bundle);

        }
        /// <summary>
        /// Logs "print_quote" in lower case, unlike the capitalised Quote in the preview and edit
        /// events.
        /// </summary>
        public void callPrintQuote(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("print_quote", bundle);

        }
        /// <summary>
        /// Logs "email_Quote_to_Client". As with email_Link_Desktop, no recipient data goes into
        /// the Bundle.
        /// </summary>
        public void callEmailQuotetoClient(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("email_Quote_to_Client", bundle);

        }
        /// <summary>
        /// Logs "tutorial_browse".
        /// </summary>
        public void callTutorialBrowse(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_browse", bundle);

        }
        /// <summary>
        /// Logs "tutorial_newline".
        /// </summary>
        public void callTutorialNewLine(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_newline", bundle);

        }
        /// <summary>
        /// Logs "new_user". Nothing here limits it to one call per user, so repeated calls record
        /// repeated events.
        /// </summary>
        public void callNewUser(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("new_user", bundle);

        }
        /// <summary>
        /// Logs "tutorial_openpage".
        /// </summary>
        public void callTutorialOpenPage(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("tutorial_openpage", bundle);

        }
        /// <summary>
        /// Logs "purchase" with only the username, and no amount or item details.
        /// </summary>
        public void callPurchase(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("purchase", bundle);

        }
        /// <summary>
        /// Failure counterpart of callPurchase, logged as "purchase_fail". Because success and
        /// failure use separate event names, comparing them means comparing two event counts.
        /// </summary>
        public void callPurchaseFail(string username)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
            Bundle bundle = new Bundle();

            foreach (var item in parameters)
            {
                bundle.PutString(item.Key, item.Value);
            }
            mFirebaseAnalytics.LogEvent("purchase_fail", bundle);

        }
        /// <summary>
        /// Logs "activate", but only after a platform check that no other method in the class
        /// makes.
        /// </summary>
        public void callActivate(string username)
        {
            // Typed as IDictionary here, but Add and enumeration behave the same as the concrete
            // Dictionary used in the other methods.
            IDictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("username", username);

            // These are .NET runtime OS checks. On any other platform the whole block is skipped,
            // and the method returns with nothing logged and no error.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                FirebaseAnalytics mFirebaseAnalytics = FirebaseAnalytics.GetInstance(Platform.CurrentActivity);
                Bundle bundle = new Bundle();
                foreach (var item in parameters)
                {
                    bundle.PutString(item.Key, item.Value);
                }
                // This call sits inside the guard, so "activate" is the one event that can go
                // unlogged without the caller knowing.
                mFirebaseAnalytics.LogEvent("activate", bundle);
            }
               
        }
    }
}
