/*
 * Shows a dialog that asks the user to choose a unit of measure for an estimate item and hands the
 * updated item back to the parent. openDialog stores the item and its unit ID, fetches the company
 * country, and builds a short list of units from _Measures before showing the dialog. CloseAlert
 * looks up the chosen unit by ID, copies its type and unit onto the item and passes the item to
 * dialogClosed. CancelAlert passes null instead. openDialog must run before CloseAlert, since it
 * sets the item and the unit ID that CloseAlert reads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Collections.ObjectModel;




namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    [Route("/GenericDialogs/TakeoffUnitMissing")]
    public partial class TakeoffUnitMissing : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render. The ?. in DisposeOld, Dispose and DisposeAsync means disposing
        /// before that render does nothing.
        /// </summary>
        private DotNetObjectReference<TakeoffUnitMissing>? ObjectReference;
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        /// <summary>
        /// Called with the updated item by CloseAlert or with null by CancelAlert. Both call it
        /// directly, so the parent has to supply it.
        /// </summary>
        [Parameter] public Action<QuickEstimateItemSelection?> dialogClosed { get; set; }

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Cancel" };

        public List<string> toolBarForSpare = new List<string>();

        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        private SfDialog DialogObjLoad;
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        private SfGrid<SpareDropdownValues> spareDataGrid;
        public string titleHeader = "Alert";
        public string contentText = "";
        public bool CanRender { get; set; }

        /// <summary>
        /// openDialog reads indices 0–2 and, for CountryID 3, also 4–6. The list therefore needs at
        /// least three entries, or seven in that case. Index 3 is never copied.
        /// </summary>
        [Parameter] public ObservableCollection<MiniUOM> _Measures { get; set; } = new ObservableCollection<MiniUOM>();

        /// <summary>
        /// Cleared and refilled on every openDialog call, so opening the dialog again does not
        /// duplicate entries.
        /// </summary>
        public ObservableCollection<MiniUOM> _MeasuresLimited { get; set; } = new ObservableCollection<MiniUOM>();
        public void setMessageStore(EditContext args, string fieldN)
        {
        }
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Seeded from the item in openDialog. CloseAlert reads .Value, so this must be non-null by
        /// the time the user saves.
        /// </summary>
        private int? UnitofMeasureID = null;
        public async void unitChanged(int? s, QuickEstimateItemSelection ts)
        {

        }

        public async void editStatus(string args)
        {
        }

        public async void setFocusedStockType(bool args)
        {

        }

        TakeoffUnitMissing takeoffUnitMissing;
        mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniUOM> invUnits;
        private int ddParentID { get; set; }

        public QuickEstimateItemSelection quoteitemdataValue {get; set; }

        public async void openDialog(string _titleHeader, string _contentText, QuickEstimateItemSelection item)
        {

            // A null item keeps the item from the previous call, so the first call needs a
            // non-null item.
            if(item != null)
            {
                quoteitemdataValue = item;
            }
            UnitofMeasureID = quoteitemdataValue.UnitofMeasureID;

            _MeasuresLimited.Clear();


            // The token is set before the country request below.
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            // Preserve makes the serializer read $id/$ref reference metadata in the response.
            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var CountryInfo = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, cancellationToken);




            // Both branches add the same entries. For example, CountryID 3 gives six entries
            // (indices 0, 1, 2, 4, 5, 6), and any other country gives three.
            if (_MeasuresLimited != null)
            {
                _MeasuresLimited.Add(_Measures[0]);
                _MeasuresLimited.Add(_Measures[1]);
                _MeasuresLimited.Add(_Measures[2]);
                if (CountryInfo.CountryID == 3)
                {
                    _MeasuresLimited.Add(_Measures[4]);
                    _MeasuresLimited.Add(_Measures[5]);
                    _MeasuresLimited.Add(_Measures[6]);
                }

            }
            else
            {
                _MeasuresLimited.Add(_Measures[0]);
                _MeasuresLimited.Add(_Measures[1]);
                _MeasuresLimited.Add(_Measures[2]);
                if (CountryInfo.CountryID == 3)
                {
                    _MeasuresLimited.Add(_Measures[4]);
                    _MeasuresLimited.Add(_Measures[5]);
                    _MeasuresLimited.Add(_Measures[6]);
                }
            }

            // An empty title falls back to "Alert" and empty text stays empty. A null argument is
            // not equal to "", so null is copied through as it is.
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

            // The re-render and the 200 ms pause let the new title, text and unit list render
            // before the dialog opens.
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjLoad.ShowAsync();
        }

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// The value is split on a space into horizontal and vertical positions, so "left top"
        /// gives Xvalue "left" and Yvalue "top". A value without a space throws on index [1].
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            this.Xvalue = arg.Value.ToString().Split(' ')[0];
            this.Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Save handler. It needs openDialog to have set quoteitemdataValue and a non-null
        /// UnitofMeasureID.
        /// </summary>
        public async void CloseAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Fetches the full unit record for the selected ID so its type and unit text can be
            // copied onto the item.
            var MeasureData = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid="+ UnitofMeasureID.Value.ToString(), options, cancellationToken);

           
            // Writes the fetched type and unit, plus the selected ID, onto the item that
            // openDialog stored.
            quoteitemdataValue.UnitofMeasureType = MeasureData.measureType;
            quoteitemdataValue.UnitofMeasureID = UnitofMeasureID;
            quoteitemdataValue.UnitofMeasureUnit = MeasureData.measureUnit;
            // The parent is notified before the dialog hides, so it sees the updated item first.
            dialogClosed(quoteitemdataValue);
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Closes without saving: the parent receives null and the item is left unchanged.
        /// </summary>
        public async void CancelAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            
            dialogClosed(null);
            await DialogObjLoad.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// The object reference is created only once, on the first render, and CanRender flags that
        /// this render has happened.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }
        public async void DisposeOld()
        {
            ObjectReference?.Dispose();
        }
        /// <summary>
        /// Performs the same clearing as Dispose. Each collection except toolBarForSpare is
        /// null-checked first; toolBarForSpare is initialised where it is declared.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                this.GridData.Clear();
            }
            if (entityData != null)
            {
                this.entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (_MeasuresLimited != null)
                _MeasuresLimited.Clear();
            ObjectReference?.Dispose();
        }
        public async void Dispose()
        {

            if (GridData != null)
            {
                this.GridData.Clear();
            }
            if (entityData != null)
            {
                this.entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (_MeasuresLimited != null)
                _MeasuresLimited.Clear();
            ObjectReference?.Dispose();
        }


    }



}
