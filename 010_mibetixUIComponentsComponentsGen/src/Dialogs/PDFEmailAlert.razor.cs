/*
 * Blazor alert dialog that shows a title and a text message. openDialog stores both strings and
 * then shows the SfDialog. CloseAlert tells the parent through dialogClosed that the alert was
 * closed and then hides it, while closeDialog hides it without notifying. A .NET object reference
 * is created on the first render and released by DisposeOld, Dispose or DisposeAsync, all of which
 * skip it while it is still null.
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
    [Route("/GenericDialogs/PDFEmailAlert")]

    public partial class PDFEmailAlert : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Called with true by CloseAlert before the dialog hides, so the parent can react to the
        /// user closing it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }



        /// <summary>
        /// Shown as the dialog heading; an empty title passed to openDialog resets it to "Alert".
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Assigned in OnAfterRenderAsync on the first render only.
        /// </summary>
        DotNetObjectReference<PDFEmailAlert> ObjectReference;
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
        /// Releases just the object reference; the collections are cleared only by Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// For example, openDialog("", "Saved") shows the heading "Alert" with the text "Saved".
        /// Both values are stored before ShowAsync, and no explicit StateHasChanged follows.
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
            // The text of the bool value is "True" or "False", so Xvalue takes that whole word.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            string[] yParts = arg.Value.ToString().Split(' ');
            // With no second word, the length check keeps the previous Yvalue.
            Yvalue = yParts.Length > 1 ? yParts[1] : Yvalue;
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
        /// The object reference and CanRender are set once, on the first render.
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
        /// Clears whichever collections exist, empties the toolbar list and releases the object
        /// reference; Dispose performs the same steps.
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
