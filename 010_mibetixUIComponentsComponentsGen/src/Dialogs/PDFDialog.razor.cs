/*
 * Blazor popup component that shows PDF content in a dialog. openDialog sets the header, shows the
 * SfDialog and re-renders, then passes the PDF data to pdfComp and renders again. CloseAlert
 * notifies the parent through dialogClosed before hiding, while closeDialog only hides. A .NET
 * object reference is created on the first render and released by DisposeOld, Dispose or
 * DisposeAsync. openDialog relies on DialogObjLoad and pdfComp already holding instances.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/PDFDialog")]

    public partial class PDFDialog : ComponentBase,IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// CloseAlert invokes this with true just before hiding the dialog; closeDialog never calls
        /// it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }



        /// <summary>
        /// Heading text for the dialog; openDialog falls back to "Alert" when passed an empty
        /// title.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Stays null until the first render creates it, so every release path checks it first.
        /// </summary>
        DotNetObjectReference<PDFDialog> ObjectReference;
        private SfDialog DialogObjLoad;
        SfGrid<SpareDropdownValues>? spareDataGrid;
        public PDFComponent pdfComp;
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        public string pdfStr { get; set; }

        public List<string> toolBarForSpare = new List<string>();

        public SfButton OkBtn
            = new SfButton() { Content = "Save", IsPrimary = true };

        public SfButton CancelBtn
            = new SfButton() { Content = "Cancel" };

        /// <summary>
        /// Releases only the object reference and leaves the collections untouched, unlike Dispose
        /// and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// For example, openDialog(data, "") shows the heading "Alert". The dialog is shown and
        /// rendered before pdfData reaches pdfComp.loadData, and the view is rendered again after
        /// loading.
        /// </summary>
        public async void openDialog(string pdfData, string _titleHeader)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }
            await DialogObjLoad.ShowAsync();
            StateHasChanged();

            await pdfComp.loadData(pdfData); StateHasChanged();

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
            // The value is a bool, so its text is "True" or "False" and has no space. Xvalue gets
            // that word, and the length check leaves Yvalue unchanged.
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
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
        /// Work happens only on the first render; later renders change nothing.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }


        public async void onResize(MouseEventArgs args)
        {

        }


        /// <summary>
        /// Clears the grid and entity collections when they exist, empties the toolbar list and
        /// releases the object reference. Dispose below repeats the same steps.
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
