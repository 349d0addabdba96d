/*
 * Blazor alert dialog with a title and message text, used through openDialog and closeDialog.
 * openDialog stores the title and message, substituting "Alert" for an empty title, and then shows
 * the SfDialog. CloseAlert reports the close to the parent through dialogClosed before hiding the
 * dialog. A .NET object reference is created on the first render and released by DisposeOld,
 * Dispose or DisposeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/PDFPrintAlert")]

    public partial class PDFPrintAlert : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// CloseAlert invokes this with true before HideAsync; closeDialog hides the dialog without
        /// calling it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }



        /// <summary>
        /// Heading text; openDialog resets it to "Alert" when it receives an empty title.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Null until the first render, which is why each release path tests it.
        /// </summary>
        DotNetObjectReference<PDFPrintAlert> ObjectReference;
        private SfDialog DialogObjLoad;
        SfGrid<SpareDropdownValues>? spareDataGrid;
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        public List<string> toolBarForSpare = new List<string>();

        public SfButton OkBtn
            = new SfButton() { Content = "Save", IsPrimary = true };

        public SfButton CancelBtn
            = new SfButton() { Content = "Cancel" };



        /// <summary>
        /// For example, openDialog("Print", "") sets the heading "Print" and empty text. The dialog
        /// is shown only after both fields are set.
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
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Xvalue takes the first space-separated word of the value's text.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }


        public async void CloseAlert(MouseEventArgs args)
        {

            dialogClosed(true);
            await DialogObjLoad.HideAsync();

        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Creates the object reference and sets CanRender on the first render only.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases only the object reference and clears no collections.
        /// </summary>
        public async void DisposeOld()
        {
           

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the grid and entity collections when they exist, empties the toolbar list and
        /// releases the object reference; Dispose repeats this work.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null) { GridData.Clear(); }
            if (entityData != null) { entityData.Clear(); }
         
            toolBarForSpare.Clear();

            if ((ObjectReference is not null)) { ObjectReference?.Dispose(); }
        }

        public async void Dispose()
        {
            if (GridData != null) { GridData.Clear(); }
            if (entityData != null) { entityData.Clear(); }
          
            toolBarForSpare.Clear();

            if ((ObjectReference is not null)) { ObjectReference?.Dispose(); }
        }
    }


}
