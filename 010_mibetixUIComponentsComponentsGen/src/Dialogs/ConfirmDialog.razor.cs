/*
 * Shows a titled confirmation popup through an SfDialog and reports the user's answer to the
 * parent through the dialogClosed callback: true from CloseAlert, false from CloseCancelAlert.
 * openDialog stores the title and text before showing the dialog. Every show and hide goes through
 * DialogObjLoad, so that field must be assigned before any of them runs. The first render creates
 * a .NET object reference and sets CanRender, and both disposal paths clear the collections and
 * release that reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/ConfirmDialog")]
    public partial class ConfirmDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created only on the first render, so it is still null if the component is disposed
        /// before rendering; the dispose methods check for that.
        /// </summary>
        private DotNetObjectReference<ConfirmDialog> ObjectReference;
        SfDialog DialogObjLoad;
        public List<string> toolBarForSpare = new List<string>();
        SfGrid<SpareDropdownValues> spareDataGrid;
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        public List<SpareDropdownValues> entityData { get; set; }

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; }
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public string titleHeader = "Alert";
        public string contentText = "";



        private int ddParentID { get; set; }




        /// <summary>
        /// An empty title falls back to "Alert" and empty text stays empty, so openDialog("",
        /// "Delete row?") shows "Alert" above "Delete row?". Both values are stored before
        /// ShowAsync is awaited.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }
            await DialogObjLoad.ShowAsync();

        }

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }

        #region Events and Methods

        //position change

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Takes the first and second space-separated words of the changed value as the
            // horizontal and vertical position, then StateHasChanged re-renders with them.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            this.StateHasChanged();
        }

        public async void CloseAlert(MouseEventArgs args)
        {
            // The parent receives true before the hide is awaited.
            dialogClosed(true);
            await DialogObjLoad.HideAsync();
        }
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            // Same order as CloseAlert, but reports false to the parent.
            dialogClosed(false);
            await DialogObjLoad.HideAsync();
        }


        #endregion
        protected override Task OnInitializedAsync()
        {
            return base.OnInitializedAsync();
        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs once, on the first render only, so later renders keep this same reference.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        public async void DisposeOld()
        {
            if (this.ObjectReference != null) { ObjectReference?.Dispose(); }
        }
        public async ValueTask DisposeAsync()
        {
            // GridData and entityData need null checks because nothing here creates them, unlike
            // toolBarForSpare, which its field initialiser creates.
            if (GridData != null) { GridData.Clear(); }

            if (entityData != null) { entityData.Clear(); }
            toolBarForSpare.Clear();
            if (this.ObjectReference != null) { ObjectReference?.Dispose(); }

        }
        public async void Dispose()
        {


            // Performs the same cleanup as DisposeAsync for callers that dispose synchronously.
            if (GridData != null) { GridData.Clear(); }

            if (entityData != null) { entityData.Clear(); }
            toolBarForSpare.Clear();
            if (this.ObjectReference != null) { ObjectReference?.Dispose(); }
        }


    }
}
