using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// A message box with one Ok button. Callers hold a reference and show it through openDialog;
    /// dialogClosed(true) tells them when the user has read it.
    /// </summary>
    public partial class AlertDialog : ComponentBase
    {
        SfDialog DialogObjLoad;

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public string titleHeader = "Alert";
        public string contentText = "";

        public async void openDialog(string _titleHeader, string _contentText)
        {
            // An empty title falls back to "Alert", as in the other generic dialogs.
            titleHeader = _titleHeader != "" ? _titleHeader : "Alert";
            contentText = _contentText;
            StateHasChanged();
            if (DialogObjLoad != null)
                await DialogObjLoad.ShowAsync();
        }

        public async void closeDialog()
        {
            if (DialogObjLoad != null)
                await DialogObjLoad.HideAsync();
        }

        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
            await DialogObjLoad.HideAsync();
        }
    }
}
