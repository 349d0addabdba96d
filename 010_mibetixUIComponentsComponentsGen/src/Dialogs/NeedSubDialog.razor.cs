/*
 * Shows a Syncfusion dialog with a title and message, and reports the user's choice to the parent
 * through the dialogClosed callback: true for the confirm button, false for cancel. openDialog
 * sets the text and then shows the dialog. CloseAlert and CloseCancelAlert notify the parent
 * before hiding it. The dialog reference must be bound by rendering before any of these run. A JS
 * interop object reference is created on first render, and both dispose paths clear the lists and
 * release that reference.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{ 
    [Route("/GenericDialogs/NeedSubDialog")]
    public partial class NeedSubDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<NeedSubDialog>? ObjectReference;
        SfDialog DialogObjLoad;
        public List<string> toolBarForSpare = new List<string>();
        public List<SpareDropdownValues> entityData { get; set; }

        public SfButton OkBtn = new SfButton() { Content = "Upgrade", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        SfGrid<SpareDropdownValues> spareDataGrid;
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        public string titleHeader = "Alert";
        public string contentText = "";
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// An empty title falls back to "Alert", while empty content stays empty. A null argument
        /// is not equal to "" and is stored as it is. Because this is async void, the caller cannot
        /// await the show or catch its exceptions.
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

            await this.DialogObjLoad.ShowAsync();

        }
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // The value is split on spaces: the first part goes to Xvalue and a second part, if
            // there is one, to Yvalue. For a bool, "True" gives a single part, so Xvalue becomes
            // "True" and Yvalue keeps its previous value.
            this.Xvalue = arg.Value.ToString().Split(' ')[0];
            string[] yParts = arg.Value.ToString().Split(' ');
            this.Yvalue = yParts.Length > 1 ? yParts[1] : this.Yvalue;
            StateHasChanged();
        }
        public async void CloseAlert(MouseEventArgs args)
        {
            // dialogClosed has no default, so the parent must supply it. The parent is told true
            // before the dialog hides.
            dialogClosed.Invoke(true);
            await DialogObjLoad.HideAsync();
        }
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(false);
            await DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        { 
        }
        public bool CanRender { get; set; } = false;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // This runs only on the first render, so later renders keep the same reference
                // that the dispose methods release.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        private int ddParentID { get; set; }
        public async ValueTask DisposeAsync()
        {
           
            // GridData and entityData may never be assigned, hence the null checks.
            // toolBarForSpare is created with the component and is cleared without a check.
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (this.ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        public async void Dispose()
        {
            
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (this.ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
} 
