using System;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The warning the estimate parts page shows before a take-off on an "ea" (each) item. Ticking "Don't show this
    /// again" stores false under "showEAWarning", which the page reads to skip the warning next time. OK hands the
    /// item back through dialogClosed, so the take-off goes ahead.
    /// </summary>
    public partial class AlertDialogEA : ComponentBase
    {
        [Inject]
        private ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<QuickEstimateItemSelection> dialogClosed { get; set; }

        private SfDialog DialogObj;
        private string titleHeader = "Alert";
        private string contentText = "";
        private bool dontShowAgain;
        private QuickEstimateItemSelection item;

        /// <summary>
        /// Shows the warning for the item qs; an empty title falls back to "Alert".
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, QuickEstimateItemSelection qs)
        {
            titleHeader = _titleHeader != "" ? _titleHeader : "Alert";
            contentText = _contentText ?? "";
            item = qs;
            dontShowAgain = false;
            StateHasChanged();
            if (DialogObj != null)
            {
                await DialogObj.ShowAsync();
            }
        }

        private async Task CloseAlert()
        {
            if (dontShowAgain)
            {
                await localStorage.SetItemAsync<bool?>("showEAWarning", false);
            }
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(item);
        }
    }
}
