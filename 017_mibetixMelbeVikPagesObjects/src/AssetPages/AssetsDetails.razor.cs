using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    /// <summary>
    /// The list's details dialog for one asset: its tabs (details, parts, linked items, forms, spare fields) show the
    /// asset openDialog was given. Clone and delete asked for on the details tab go back to the list through
    /// callClones/callDeletes, a renamed field through fieldUpdatedCascToList; closing hands the asset's id to
    /// dialogClosed and tells dialogDisposed that the dialog can be opened again.
    /// </summary>
    public partial class AssetsDetails : ComponentBase
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;

        [Parameter] public Action<bool, Guid?> callClones { get; set; }
        [Parameter] public Action<bool, Guid?> callDeletes { get; set; }
        [Parameter] public Action<bool> fieldUpdatedCascToList { get; set; }
        [Parameter] public Action<Guid> dialogClosed { get; set; }
        [Parameter] public Action<bool> dialogDisposed { get; set; }

        /// <summary>Id of the asset shown; passed back to the list when the dialog closes.</summary>
        public Guid pageDataEntity;
        public string pageDataName;
        public bool CanRenderDetails { get; set; }

        public async Task openDialog(Guid assetID, string name)
        {
            pageDataEntity = assetID;
            pageDataName = name;
            CanRenderDetails = true;
            StateHasChanged();
            await DialogObj.ShowAsync();
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
        }

        /// <summary>Closes the dialog from the list (after a delete or a clone).</summary>
        public async void closedD(bool args)
        {
            if (DialogObj != null)
                await DialogObj.HideAsync();
        }

        private void diaClosed(CloseEventArgs args)
        {
            CanRenderDetails = false;
            dialogClosed?.Invoke(pageDataEntity);
            dialogDisposed?.Invoke(true);
        }

        public void callClone(bool args, Guid? assetID)
        {
            callClones?.Invoke(args, assetID);
        }

        public void callDelete(bool args, Guid? assetID)
        {
            callDeletes?.Invoke(args, assetID);
        }

        /// <summary>
        /// The details tab reports (true) that it has started loading the asset under its own loading view, so the
        /// spinner shown while the dialog opened is taken down.
        /// </summary>
        public async void triggerSpinner(bool args)
        {
            if (args && SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        public void CascFieldUpdate(bool args)
        {
            fieldUpdatedCascToList?.Invoke(args);
        }
    }
}
