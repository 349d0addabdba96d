using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using SfDropDowns = Syncfusion.Blazor.DropDowns;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The item search of the stock picker: the typed text (or dictated text) and the chosen
    /// price list, category and sub category filters go to the stock search, and the picker shows
    /// what comes back.
    /// </summary>
    public partial class StockDropDownListField
    {
        private static JsonSerializerOptions SearchOptions() => new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        /// <summary>
        /// Searches the items whose text matches searchText within the given supplier, category,
        /// list category, list sub category and price list (a null filter is not applied). Bundle
        /// parts are searched among the items a bundle may hold.
        /// </summary>
        private async Task<IEnumerable<MiniStock>> getDComboBoxData(string searchText, int? supID, int? catID, int? catlistPID, int? catlistPSubID, int? priceListID)
        {
            await httpService.setToken();
            HttpResponseMessage response;
            if (IsBundleItem)
            {
                var search = new getStockBundleSimpleSearch { MaxResults = 20, searchText = searchText, supID = supID, catID = catID, catlistPID = catlistPID, catlistPSubID = catlistPSubID, priceListID = priceListID };
                response = await _httpClient.PostAsJsonAsync("/SimpleStocksSearchBundleMini", search, SearchOptions());
            }
            else
            {
                var search = new getStockSimpleSearch { MaxResults = 20, searchText = searchText, supID = supID, catID = catID, catlistPID = catlistPID, catlistPSubID = catlistPSubID, priceListID = priceListID };
                response = await _httpClient.PostAsJsonAsync("/SimpleStocksSearchMini", search, SearchOptions());
            }
            return await response.Content.ReadFromJsonAsync<List<MiniStock>>(SearchOptions()) ?? new List<MiniStock>();
        }

        /// <summary>
        /// Typing in the picker searches the server instead of filtering the few items it holds.
        /// </summary>
        private async Task CCFilter(SfDropDowns.FilteringEventArgs args)
        {
            args.PreventDefaultAction = true;
            isSearching = true;
            var data = await getDComboBoxData(args.Text, selSupplier, null, selStockListCat, selStockListSubCat, selStockPriceList);
            isSearching = false;
            await genericAssetPicker.FilterAsync(data.ToList());
        }

        /// <summary>
        /// A pick in the list becomes the field's value and is reported to the caller.
        /// </summary>
        private void onValueChange(SfDropDowns.ChangeEventArgs<long?, MiniStock> args)
        {
            CustomStockDropValue = args.Value;
            MiniBrowseStock picked = args.ItemData == null ? null : new MiniBrowseStock
            {
                StockID = args.ItemData.StockID,
                Name = args.ItemData.Name,
                Description = args.ItemData.Description,
                SellingPrice = args.ItemData.SellingPrice,
                StockType = args.ItemData.StockType
            };
            CValueChanged?.Invoke(args.Value, picked);
        }

        /// <summary>
        /// A press in the filter rows keeps the picker's popup open while a filter list is used.
        /// </summary>
        private void testac(MouseEventArgs args)
        {
            PreventClose = true;
        }

        private void openedchild(SfDropDowns.BeforeOpenEventArgs args)
        {
            PreventClose = true;
        }

        private void closedchild(SfDropDowns.ClosedEventArgs args)
        {
            PreventClose = false;
        }

        /// <summary>
        /// Starts or stops dictation of the search text, in the language of the company's country.
        /// The recognised text is searched like typed text.
        /// </summary>
        private async void startSpeech(MouseEventArgs args)
        {
            try
            {
                JSscreen ??= new ScreenSizeJSInterop(JsRuntime);
                ObjectReference ??= DotNetObjectReference.Create(this);
                await httpService.setToken();
                Countries country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", SearchOptions());
                countryID = country.CountryID;
                string dictLang = countryID switch { 1 => "en-AU", 2 => "en-CA", 3 => "en-GB", _ => "en-US" };
                startedDict = !startedDict;
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    talking = true;
                    StateHasChanged();
                    using var scope = ServiceProvider.CreateScope();
                    var speech = await scope.ServiceProvider.GetService<ITextSpeechServiceInterface>().textToSpeech(dictLang);
                    talking = false;
                    startedDict = true;
                    if (speech != null && speech.Item2 == 1 && !string.IsNullOrEmpty(speech.Item1))
                        getResultFromSpeech(speech.Item1);
                }
                else
                {
                    await JSscreen.toggleDictation("1", ObjectReference, dictLang);
                }
                StateHasChanged();
            }
            catch (Exception)
            {
                talking = false;
                startedDict = true;
                StateHasChanged();
            }
        }

        [JSInvokable]
        public void StartRecording()
        {
            talking = true;
            StateHasChanged();
        }

        [JSInvokable]
        public void FinishRecording()
        {
            talking = false;
            startedDict = true;
            StateHasChanged();
        }

        [JSInvokable]
        public void FailedRecording() => FinishRecording();

        [JSInvokable]
        public void NothingRecording() => FinishRecording();

        [JSInvokable]
        public async void getResultFromSpeech(string _speechtext)
        {
            var data = await getDComboBoxData(_speechtext, selSupplier, null, selStockListCat, selStockListSubCat, selStockPriceList);
            DataSourceObs = new System.Collections.ObjectModel.ObservableCollection<MiniStock>(data);
            StateHasChanged();
        }
    }
}
