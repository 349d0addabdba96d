/*
 * A routable, generic Blazor dialog that lets the user edit a list of spare dropdown values in a
 * grid and save them to the server. openDialog stores a parent id and the rows and shows the
 * dialog. Save (OnClicked) reads the grid's data source, pairs it with that id and PUTs it as JSON
 * to "/updateSpareValues". It then either hides the dialog and calls dialogClosed(true), or shows
 * an error text. The first render picks the grid toolbar from the add and edit permissions, and
 * disposal clears the collections and releases the object reference.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using static System.Net.WebRequestMethods;
using MatBlazor;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Accelist.FluentValidation;
using Syncfusion.Blazor.Popups;
using System.Net.Http;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Json;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/SpareDDDialog")]
    public partial class SpareDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Stays empty unless permissions are present at first render, the only time it is built.
        /// </summary>
        public List<string> toolBarForSpare = new();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Holds a fixed message on HTTP failure, or the server's reply data when the save is
        /// refused.
        /// </summary>
        public string errorText = "";
        DotNetObjectReference<SpareDDDialog<TItem>> ObjectReference;
        [Parameter] public Action<bool> dialogClosed { get; set; }
        SfDialog DialogObjDD;
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        SfGrid<SpareDropdownValues> spareDataGrid;
        [Parameter] public string selectedVals { get; set; }
        SfDialog DialogErrorMessageDD;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public List<SpareDropdownValues>? entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; }
        /// <summary>
        /// Set by openDialog and sent as parentID with every save.
        /// </summary>
        private int ddParentID { get; set; }
        /// <summary>
        /// Only assigns the fields and shows the dialog; GridData becomes the caller's own
        /// collection object, not a copy.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<SpareDropdownValues> spareVals)
        {

            ddParentID = args;
            GridData = spareVals;
            await DialogObjDD.ShowAsync();

        }
        /// <summary>
        /// Expects two space-separated words, e.g. "left top" gives Xvalue "left" and Yvalue "top";
        /// a value without a space throws at index 1.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Does nothing while the grid reference is not yet set.
        /// </summary>
        private async void OnClicked()
        {
            if (spareDataGrid != null)
            {
                // The cast requires the grid's data source to be an ObservableCollection, as
                // GridData is.
                var spGrid = (ObservableCollection<SpareDropdownValues>)spareDataGrid.DataSource;
                spareDropdownValueData sd = new spareDropdownValueData { parentID = ddParentID, spareDDtoSet = spGrid.ToList() };
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions();

                options.PropertyNameCaseInsensitive = false;
                // Preserve writes $id/$ref metadata, so the same options are reused below to read
                // the reply.
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                var response = await _httpClient.PutAsJsonAsync("/updateSpareValues", sd, options, cancellationToken);
                // On a failing status the dialog stays open and only the error text changes.
                if (!response.IsSuccessStatusCode)
                {
                    errorText = "Unable to save values.";
                    StateHasChanged();
                    return;
                }
                spareDropdownValueDataRet ret = await response.Content.ReadFromJsonAsync<spareDropdownValueDataRet>(options);
                // A true value means the save succeeded: the dialog is hidden first, then the
                // parent is told with true.
                if(ret.value)
                {
                    await DialogObjDD.HideAsync();
                    dialogClosed(true);
                }
                else
                {
                    errorText = ret.data;
                    StateHasChanged();
                }


            }
        }

        /// <summary>
        /// Hides the dialog without calling dialogClosed, so the parent gets no notice on cancel.
        /// </summary>
        private void OnBtnClicked()
        {
            this.DialogObjDD.HideAsync();
        }



        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Delete, Cancel and Update are always offered; Edit needs EditContacts and Add needs
        /// AddContacts. For example, edit allowed but add not gives Edit, Delete, Cancel, Update.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (permMethods != null)
                {
                    if (permMethods.Permission != null)
                    {
                        if (permMethods.Permission.EditContacts)
                        {
                            if (permMethods.Permission.AddContacts)
                            {
                                toolBarForSpare = new List<string> { "Add", "Edit", "Delete", "Cancel", "Update" };
                            }
                            else
                            {
                                toolBarForSpare = new List<string> { "Edit", "Delete", "Cancel", "Update" };
                            }
                        }
                        else
                        {
                            if (permMethods.Permission.AddContacts)
                            {
                                toolBarForSpare = new List<string> { "Add", "Delete", "Cancel", "Update" };
                            }
                            else
                            {
                                toolBarForSpare = new List<string> { "Delete", "Cancel", "Update" };
                            }
                        }
                    }
                }
                // Created once, on first render; released by the dispose methods.
                ObjectReference = DotNetObjectReference.Create<SpareDDDialog<TItem>>(this);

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

        public async ValueTask DisposeAsync()
        {
            // GridData is the very collection passed to openDialog, so clearing it also empties
            // the caller's collection.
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
        /// <summary>
        /// Does the same cleanup as DisposeAsync.
        /// </summary>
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
