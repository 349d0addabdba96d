/*
 * Shows a modal alert while data loads. openDialog sets the title, message and record count,
 * re-renders, then shows the dialog. closeDialog hides it, and CloseUpload reports true to the
 * parent through dialogClosed. The first render creates a .NET object reference and sets
 * CanRender. Dispose and DisposeAsync both empty the collections and release that reference.
 */
using System.Net.Mail;
using System.Collections.ObjectModel;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;

using mibetix.shared.ModelsCore;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/DataLoadingDialog")]
    public partial class DataLoadingDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
         /// <summary>
         /// Supplied by the parent and invoked only by CloseUpload, always with true.
         /// </summary>
         [Parameter]
        public Action<bool> dialogClosed { get; set; }
         [Parameter]
        public double pointerValue { get; set; }




        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<DataLoadingDialog> ObjectReference;
        /// <summary>
        /// openDialog and closeDialog call ShowAsync and HideAsync on this, so it must be set
        /// before either is used.
        /// </summary>
        private SfDialog DialogObjLoad;
       
        public List<string> toolBarForSpare = new List<string>();
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        private SfGrid<SpareDropdownValues> spareDataGrid;
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public int numOfRecords = 0;
        public string titleHeader = "Alert";
        public string contentText = "";

        private int ddParentID { get; set; } = 0;
        public bool CanRender { get; set; } = false;

        #region ActionMethods
        /// <summary>
        /// An empty title falls back to "Data Loading", while an empty message stays empty. For
        /// example, openDialog("", "x", 5) gives title "Data Loading", text "x" and 5 records, and
        /// returns true once the dialog is shown.
        /// </summary>
        public async Task<bool> openDialog(string _titleHeader, string _contentText, int _numOfRecords)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Data Loading";
            }
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }
            numOfRecords = _numOfRecords;
            // The re-render comes before ShowAsync so the dialog appears with the new title and
            // text.
            StateHasChanged();
            await DialogObjLoad.ShowAsync();
            return true;
        }
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// Splits the value on spaces into X and Y positions, so "center top" gives Xvalue "center"
        /// and Yvalue "top".
        /// </summary>
        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        public async void CloseUpload(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }

        #endregion
        protected override async Task OnInitializedAsync() { }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Only the first render creates the reference and allows rendering.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Performs the same clean-up as Dispose. GridData and entityData are null-checked because
        /// they have no initializer, while toolBarForSpare is created at declaration.
        /// </summary>
        public async ValueTask DisposeAsync()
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
            if (ObjectReference != null)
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
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
