using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using System;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Edits a copy of one tax code's reference, description and rate. Save hands the copy back
    /// through dialogClosed; the caller merges it into its list and stores the list itself.
    /// </summary>
    public partial class EditTaxCode : ComponentBase
    {
        private SfDialog DialogObj;

        [Parameter]
        public Action<string, TaxCodes> dialogClosed { get; set; }

        public string titleHeader = "Edit Tax Code";
        private TaxCodes editedCode = new TaxCodes();

        public async void openDialog(string _titleHeader, TaxCodes taxCode)
        {
            titleHeader = string.IsNullOrEmpty(_titleHeader) ? "Edit Tax Code" : _titleHeader;
            editedCode = new TaxCodes
            {
                TaxCodeID = taxCode.TaxCodeID,
                reference = taxCode.reference,
                valueText = taxCode.valueText,
                value = taxCode.value
            };
            StateHasChanged();
            await DialogObj.ShowAsync();
        }

        private async void OnSaveClick()
        {
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(titleHeader, editedCode);
        }

        private async void OnCancelClick()
        {
            await DialogObj.HideAsync();
        }
    }
}
