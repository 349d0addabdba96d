using System;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsEx;

namespace mibetix.Administration
{
    /// <summary>
    /// ScreenSizeJSInterop : Js Interopt 
    /// </summary>
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        /// <summary>
        /// The module is imported at most once, on first use, and the same task is shared by every
        /// later call.
        /// </summary>
        readonly Lazy<Task<IJSObjectReference>> moduleTask;

        /// <summary>
        /// Process a handler to run the screen size js interop service
        /// </summary>
        /// <param name="jsRuntime"></param>
        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // The path is relative to the app base and points at the script shipped with this
            // library's static content.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                      "import", "./_content/mibetix.Administration/ScreenSizeJSInterop.js").AsTask());
        }

        /// <summary>
        /// Js Interop : Window Size
        /// </summary>
        /// <returns></returns>
        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
        public async ValueTask<bool> iOS()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("iOS");
        }
        public async ValueTask<bool> iDroid()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("iDroid");
        }

        /// <summary>
        /// Always returns true once the script call completes; a script error surfaces as an
        /// exception instead.
        /// </summary>
        public async ValueTask<bool> copyToClipboard(string text)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("copyToClipboard", text);
            return true;
        }

        /// <summary>
        /// Sizes the grid's column chooser dialog (elementID) for colCount columns.
        /// </summary>
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }

        /// <summary>
        /// Scrolls the element with the given id back to its top.
        /// </summary>
        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

        public async ValueTask<bool> openLink(string link, string target)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openLink", link, target);
            return true;
        }

        /// <summary>
        /// The file content must already be Base64 text, so callers convert bytes before calling.
        /// </summary>
        public async ValueTask<bool> saveAsFile(string filename, string bytesBase64)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("saveAsFile", filename, bytesBase64);
            return true;
        }

        /// <summary>
        /// The component reference lets the script call back into the subscription wizard when the
        /// check finishes.
        /// </summary>
        public async ValueTask<string> run3DSecure(string publicKey, string token_id, string account_code,
                      string action_token_id, DotNetObjectReference<CompanySubscriptionWizard> objRef)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("run3DSecure", publicKey, token_id, account_code, action_token_id, objRef);
        }

        public async ValueTask<string> getToken(string publicKey)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("getToken", publicKey);
        }


        /// <summary>
        /// Starts or stops speech dictation for the field id; the script reports back through
        /// objRef's JSInvokable methods (StartRecording, getResultFromSpeech, FinishRecording...).
        /// </summary>
        public async ValueTask<string> toggleDictation<T>(string id, DotNetObjectReference<T> objRef, string language, bool isMobile = false) where T : class
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
        }

        /// <summary>
        /// Lets the page (or the element with the given id) scroll again.
        /// </summary>
        public async ValueTask enableScroll(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeAsync<string>("enableScroll", name);
        }

        /// <summary>
        /// Brings the element with the given id into view (014 calls it on a line that has just left edit).
        /// </summary>
        public async ValueTask<string> blackToElement(string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("blackToElement", name);
        }

        public async ValueTask<string> blackToElementOff(string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("blackToElementOff", name);
        }

        /// <summary>
        /// Opens the parts feedback form for the user.
        /// </summary>
        public async ValueTask<bool> openRefinerParts(string username)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openRefinerParts", username);
            return true;
        }

        public async ValueTask DisposeAsync()
        {
            // Skips the import when it never happened, so disposing does not load the module just
            // to release it.
            if(moduleTask.IsValueCreated)
            {
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch(Exception) { }
            }
        }

        public async ValueTask<bool> googlePayComponent()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("googlePayComponent");
        }

        public async ValueTask<bool> addGooglePayButton(string countryCode, string currencyCode,
                        string totalPriceStatus, string totalPrice, DotNetObjectReference<CompanySubscriptionWizard> objRef)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("addGooglePayButton", countryCode,
                               currencyCode, totalPriceStatus, totalPrice, objRef);
        }

        public async ValueTask<string> onGooglePaymentButtonClicked()
        {
            var module = await moduleTask.Value;
            // The script function called here is onGooglePaymentButtonClickedBL, not the method's
            // own name.
            return await module.InvokeAsync<string>("onGooglePaymentButtonClickedBL");
        }
    }
}
