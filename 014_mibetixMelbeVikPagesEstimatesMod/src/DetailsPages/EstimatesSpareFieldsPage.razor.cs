/*
 * Renders, loads and saves the spare custom fields of one order: text, date, time, numeric,
 * checkbox and four dropdown fields, all bound to PageData. On the first render the component can
 * load an order through setDataForPage, which calls setDataSources; that refreshes the dropdown
 * values through setDropDowns and then fetches the order, and after a fixed 1.5 second wait the
 * skeleton gives way to the fields. setDropDowns fetches every dropdown value in one request,
 * splits the values by ParentID into four lists and copies each list into the T list its dropdown
 * displays. In layout editing mode a tab visibility checkbox appears, and admins get rename
 * controls in place of the inputs. A valid submit PUTs PageData back and shows an error toast when
 * the save fails.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Authorization;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{

    /// <summary>
    /// Besides the route, the component takes parameters from its host. startSpinner is invoked on
    /// every first render, and fieldUpdatedCasc and expanderChanged are invoked without a null
    /// check, so a host has to supply these Actions.
    /// </summary>
    [Route("/Work/EstimatesPages/EstimatesSpareFieldsPage")]
    public class EstimatesSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<EstimatesSpareFieldsPage> ObjectReference;

        AlertDialog AlertDialogs;
        SfDialog DialogObj;
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Captured in BuildRenderTree. The editSpareN methods open it, and its dialogClosed
        /// callback is diagClosed, which reloads the dropdown lists.
        /// </summary>
        SpareDDDialog<SpareDropdownValues> SpareDDDialogs;

        /// <summary>
        /// The order being edited and the EditForm model. setDataSources and clearDataSource
        /// replace this instance rather than changing it in place.
        /// </summary>
        public Orders PageData { get; set; } = new Orders();
        public Orders pageDataEntity;
        [Parameter]
        public bool isVisExp { get; set; }
        [Parameter]
        public Action<bool> startSpinner { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Cascaded layout editing flag. OnParametersSetAsync copies it into _isEditing, and
        /// rendering reads only that copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; } = false;

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        /// <summary>
        /// Starts as the cascaded value, but setDropDowns overwrites this property with its own
        /// fetched list, and Dispose and DisposeAsync set it to null.
        /// </summary>
        [CascadingParameter(Name = "spareDropDowns")]
        private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }


        /// <summary>
        /// Slices of _spareDropDownValues by ParentID, one per dropdown, and these are the lists
        /// the edit dialog receives. setDropDowns assigns a new collection to each slice, so the
        /// slices stay null until the first load with a non-null response.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }

        /// <summary>
        /// Filled by loadActionList on the first render and cleared when the component is disposed.
        /// </summary>
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();

        SfToast ToastObjE;
        public bool Checked { get; set; } = true;
        public bool firstNameField { get; set; }
        public string defVal = "";
        public string nameOfString = "";
        public bool isVisEx { get; set; }
        SfSpinner SpinnerObj2;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        private void OnChangeHandler(ChangeArgs<bool> arg) { StateHasChanged(); }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passes any rename reported by a RenameFieldGen on to the host, always with true,
        /// whatever arg holds.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }

        private Dictionary<string, object> DisableFormFunction()
        {
            // Builds the attributes that are spread onto the form's fieldset. When EditQuotes is
            // false the dictionary holds disabled=true, which in HTML disables every control
            // inside the fieldset, the Save button included. Otherwise it is empty and
            // AddMultipleAttributes adds nothing.
            var output = new Dictionary<string, object>();
            if (permMethods.Permission.EditQuotes == false)
            {
                output.Add("disabled", true);
            }
            return output;
        }

        //Sets The Messages In The Code
        public void setMessageStore(EditContext args, string? fieldN)
        {
            // Blur callback from the spare inputs. The identifier is always built against
            // PageData, not against the model args holds. NotifyFieldChanged raises OnFieldChanged
            // for that field so that validators listening on the context can check it, and
            // NotifyValidationStateChanged makes message displays such as ValidationSummary
            // refresh. A null fieldN changes nothing.
            if (fieldN != null)
            {
                var fi = new FieldIdentifier(PageData, fieldN);

                if (fi.FieldName != null)
                {
                    if (fi.Model != null)
                    {
                        args.NotifyFieldChanged(fi);
                        args.NotifyValidationStateChanged();
                    }
                }
            }

        }

        /// <summary>
        /// Replaced by a new interop wrapper each time a link is opened through JS, so it holds
        /// only the most recent one.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android and iOS the link opens through JS with "_self", and a requested new tab
        /// through JS with "_blank". Otherwise it uses in-app navigation without a forced reload.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");

            }
            else if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");

            }
            else
            {
                // The middle argument keeps the current entry in browser history rather than
                // replacing it.
                NavigationManager.NavigateTo(url, false, false);
            }
        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Loads an order only when its id differs from PageData.OrderID, so asking again for the
        /// order already shown sends no request. Only that reload path tells the host to stop its
        /// spinner. The result is always true, and a failed request comes out as an exception from
        /// setDataSources instead.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContacts)
        {
            if (PageData.OrderID != selectedContacts)
            {
                await setDataSources(selectedContacts);

                startSpinner.Invoke(false);
            }
            return true;
        }

        //Check If Is Editing
        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter update, so a change in the cascaded editing flag switches
            // between inputs and rename controls on the next render.
            _isEditing = isEditing;
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public long selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }


        private async Task loadActionList()
        {
            // Appends without clearing first. OnAfterRenderAsync calls it only on the first
            // render.
            ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address", });
        }

        //Sets the Form Data
        public async Task<bool> setDataSources(long selectedContactsid)
        {
            // The dropdown lists are refreshed before the order is fetched, so a newly shown order
            // always comes with freshly loaded values.
            await setDropdownSources();
            await httpService.setToken();
            // Property names are case-sensitive, and ReferenceHandler.Preserve makes the reader
            // expect and resolve $id/$ref metadata in the payload. Every request and response in
            // this class uses the same three settings.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // For example, id 42 requests /GetSpecificOrder?orderID=42. GetFromJsonAsync throws on
            // a non-success status, so PageData keeps the old order when the request fails.
            PageData = await _httpClient.GetFromJsonAsync<Orders>($"/GetSpecificOrder?orderID=" + selectedContactsid.ToString(), options);
            // Needed because the caller path runs from OnAfterRenderAsync, outside any UI event,
            // where Blazor does not re-render by itself.
            StateHasChanged();
            return true;
        }

        //Refreshes the Dropdown items
        public async Task<bool> setDropdownSources()
        {
            // A wrapper around setDropDowns that always returns true once the reload finishes.
            await setDropDowns(PageData);
            return true;

        }


        //Clear the DataSource
        public void clearDataSource()
        {
            // No StateHasChanged here, so the emptied form appears at the next render that an
            // event or the host triggers.
            var Pd = new Orders();
            PageData = Pd;
        }

        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            // Flips the local flag rather than copying args.Checked, so it matches the checkbox
            // only while every change arrives through this handler.
            isVisEx = !isVisEx;

            // With a bool? checkbox, Checked can be null. In that case the host is not told about
            // the panel, but the field update notice below still fires.
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);

            }

            fieldUpdatedCasc.Invoke(true);

            StateHasChanged();
        }

        //Tracks When Pane is Focused For Help;
        public async void setFocused(bool args)
        {
        }

        public async void setFocusedJobTitles(bool args)
        {
        }

        public async void setFocusedRegions(bool args)
        {
        }

        public async void setFocusedDepartments(bool args)
        {
        }

        public async void setFocusedDefaultPhone(bool args)
        {
        }

        public async void setFocusedDefaultEmail(bool args)
        {
        }

        private bool avoidSaveOnEnter = false;
        public async void keypressH(KeyboardEventArgs args)
        {
            // This handler is attached through the form's onkeypress attribute, so it sees key
            // presses from any field in the form. Only Enter sets the flag.
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        //If Data is good
        private async void HandleValidSubmit()
        {

            // The spinner is shown for the length of the PUT and hidden once the result has been
            // handled.
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();

            }
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The whole PageData goes out with the Preserve options, so the body carries reference
            // metadata. The using declaration disposes the response when the method ends.
            using var res2 = await _httpClient.PutAsJsonAsync<Orders>($"/UpdateOrderNoFormsNoCats", PageData, options);
            // The server answers with a bare bool. An error status or an explicit false shows the
            // error toast, and success shows nothing.
            if (!res2.IsSuccessStatusCode || await res2.Content.ReadFromJsonAsync<bool>(options) == false)
            {
                //if fail
                await ToastObjE.ShowAsync();
            }
            // Hidden on the success path and on the failure path alike, after the toast when there
            // is one.
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }

        public async void diagClosedAlert(bool args)
        {

            // The alert dialog's close callback does nothing but re-render.
            StateHasChanged();

        }
        //If Data is Bad
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        public ValidationMessage<Orders> valMessage;

        /// <summary>
        /// True until the first render's fixed delay has passed. While it is true, the form shows
        /// SkeletonSpare in place of the fields.
        /// </summary>
        public bool notloaded { get; set; } = true;
        public bool isLookingUp = false;
        public bool CanRenderDetails = false;

        //Loads the Items After The First View Has Been Rendered
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            // All loading happens on the first render only: the object reference is created, the
            // host spinner starts, the visibility flag is copied and the order is loaded if the
            // host asked for it.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                startSpinner.Invoke(true);
                // isVisExp is read only here, so later changes to that parameter do not move the
                // checkbox.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // The host asks for a load through ExpanderChangedd. The flag is reset before
                // loading, so the load runs once here.
                if (ExpanderChangedd == true)
                {
                    this.ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                await loadActionList();
                // The skeleton stays for 1.5 s after the load finishes. For example, a load that
                // takes 0.8 s shows the fields about 2.3 s after the first render.
                await Task.Delay(1500);
                notloaded = false;
                // Needed because OnAfterRenderAsync does not trigger a render by itself. This
                // render swaps the skeleton for the fields, and rendering the dropdowns captures
                // their references.
                StateHasChanged();
            }
        }

        public void editSpare1Item(String args)
        {
            // args is ignored. The enum value tells the dialog which parent id its items belong
            // to, and the list passed is the slice setDropDowns made for that id, which stays null
            // until a load succeeds.
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare1, SpareDropdownListItems1);
        }

        public void editSpare2Item(String args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare2, SpareDropdownListItems2);
        }

        public void editSpare3Item(String args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare3, SpareDropdownListItems3);
        }

        public void editSpare4Item(String args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare4, SpareDropdownListItems4);
        }


        /// <summary>
        /// Display copies bound as DataSource to the four dropdowns. Each instance is created once
        /// and then cleared and refilled in place, never replaced, so the collection a dropdown
        /// already holds sees every reload.
        /// </summary>
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        /// <summary>
        /// Runs after the dropdown edit dialog closes. It reloads the items from the server and
        /// rebuilds each T list. The order matters: setDropDowns has already filled the T
        /// lists, so each Clear must run before the loop refills it.
        /// </summary>
        public async void diagClosed(bool args)
        {
            await setDropDowns(PageData);
            TSpareDropdownListItems1.Clear();

            foreach (SpareDropdownValues v in SpareDropdownListItems1)
            {
                // Convert.ToInt32 narrows the id for the display copy. A value that cannot become
                // an int throws and stops the rebuild partway through.
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT()
                {
                    Name = v.Name,
                    ParentID = v.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                    Value = v.Value
                });
            }
            // Pushes the rebuilt list to the dropdown itself. spareDD1 is set only while that
            // dropdown is rendered, which means outside editing mode and after the skeleton is
            // gone.
            spareDD1.triggerBinding2(TSpareDropdownListItems1);

            TSpareDropdownListItems2.Clear();
            foreach (SpareDropdownValues v in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT()
                {
                    Name = v.Name,
                    ParentID = v.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                    Value = v.Value
                });
            }
            spareDD2.triggerBinding2(TSpareDropdownListItems2);

            TSpareDropdownListItems3.Clear();
            foreach (SpareDropdownValues v in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT()
                {
                    Name = v.Name,
                    ParentID = v.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                    Value = v.Value
                });
            }
            spareDD3.triggerBinding2(TSpareDropdownListItems3);

            TSpareDropdownListItems4.Clear();
            foreach (SpareDropdownValues v in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT()
                {
                    Name = v.Name,
                    ParentID = v.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                    Value = v.Value
                });
            }
            spareDD4.triggerBinding2(TSpareDropdownListItems4);
        }


        /// <summary>
        /// References captured by RenderSpareDropDown through its capture action. diagClosed uses
        /// them to rebind the refreshed lists.
        /// </summary>
        DropDownListField<SpareDropdownValuesT> spareDD1;
        DropDownListField<SpareDropdownValuesT> spareDD2;
        DropDownListField<SpareDropdownValuesT> spareDD3;
        DropDownListField<SpareDropdownValuesT> spareDD4;
        private bool selDD = false;
        public async Task setDropDowns(Orders d)
        {
            // The parameter d is not read. The method fetches the values for every spare dropdown
            // in one request and then splits them by parent.
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Overwrites the cascaded value for this component. A failing status makes
            // GetFromJsonAsync throw before any list changes.
            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>($"/GetAllSpareDropDownItemsTask", options);

            // A null response body leaves all eight lists as they were.
            if (_spareDropDownValues != null)
            {
                // Only items whose ParentID equals OrderSpare1 land here. Items with any other
                // ParentID go to one of the other three slices or to none. Because this is a new
                // collection, a reference taken earlier, such as the one given to the dialog,
                // keeps the old items.
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare1).ToList());
                TSpareDropdownListItems1.Clear();

                foreach (SpareDropdownValues v in SpareDropdownListItems1)
                {
                    // Each T list is cleared just before its loop, so a reload replaces its items
                    // rather than adding to them.
                    TSpareDropdownListItems1.Add(new SpareDropdownValuesT()
                    {
                        Name = v.Name,
                        ParentID = v.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                        Value = v.Value
                    });
                }

                // Same split for the second dropdown, with its T list cleared and refilled in
                // place like the first.
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare2).ToList());
                TSpareDropdownListItems2.Clear();

                foreach (SpareDropdownValues v in SpareDropdownListItems2)
                {
                    TSpareDropdownListItems2.Add(new SpareDropdownValuesT()
                    {
                        Name = v.Name,
                        ParentID = v.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                        Value = v.Value
                    });
                }
                // Same split for the third dropdown.
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare3).ToList());
                TSpareDropdownListItems3.Clear();

                foreach (SpareDropdownValues v in SpareDropdownListItems3)
                {
                    TSpareDropdownListItems3.Add(new SpareDropdownValuesT()
                    {
                        Name = v.Name,
                        ParentID = v.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                        Value = v.Value
                    });
                }
                // Same split for the fourth dropdown. Values whose parent matches none of the four
                // are dropped.
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.OrderSpare4).ToList());
                TSpareDropdownListItems4.Clear();
                foreach (SpareDropdownValues v in SpareDropdownListItems4)
                {
                    TSpareDropdownListItems4.Add(new SpareDropdownValuesT()
                    {
                        Name = v.Name,
                        ParentID = v.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(v.SpareDropdownValueID),
                        Value = v.Value
                    });
                }
            }
        }

        public async void DisposeOld()
        {
            // Releases the object reference once the first render has created it.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        //Page layout
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so that the diff can match each element across
            // renders. The helper methods open regions so that they can number their own content
            // from zero. This error toast is the one HandleValidSubmit shows on a failed save,
            // with ToastContentE as its text, and it closes after 1500 ms.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddComponentParameter(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // An empty container element comes first, then the save spinner, which is captured as
            // SpinnerObj2 and drawn with a CubeLoader template.
            builder.AddMarkupContent(18, "<div id=\"containerSpin2\"></div>");
            builder.OpenComponent<SfSpinner>(19);
            builder.AddComponentParameter(20, "Size", "80");
            builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(22);
                spinnerBuilder.AddComponentParameter(23, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(24);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(25, value => SpinnerObj2 = (SfSpinner)value);
            builder.CloseComponent();

            // Closing the alert dialog only re-renders this component.
            builder.OpenComponent<AlertDialog>(26);
            builder.AddComponentParameter(27, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(28, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Closing the dropdown value editor calls diagClosed, which reloads all four lists.
            builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(29);
            builder.AddComponentParameter(30, "dialogClosed", new Action<bool>(diagClosed));
            builder.AddComponentReferenceCapture(31, value => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)value);
            builder.CloseComponent();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "id", "targetJobSpareFieldsPage");
            // The visibility checkbox appears only in layout editing mode, is bound to isVisEx and
            // reports changes through exvisCheckChanged.
            if (_isEditing)
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "row mt-3 ml-2");
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(38);
                builder.AddComponentParameter(39, "Label", "Tab Visibility");
                builder.AddComponentParameter(40, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddComponentParameter(41, "Checked", (bool?)isVisEx);
                builder.AddComponentParameter(42, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(43, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenComponent<EditForm>(44);
            // EditForm compares Model by reference, so a new PageData instance gives it a new
            // EditContext on the next render.
            builder.AddComponentParameter(45, "Model", PageData);
            builder.AddComponentParameter(46, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(47, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            // onkeypress is not one of EditForm's own parameters, so it passes through EditForm's
            // unmatched attributes onto the form element.
            builder.AddComponentParameter(48, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddComponentParameter(49, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenElement(50, "fieldset");
                formBuilder.AddMultipleAttributes(51, DisableFormFunction());
                formBuilder.OpenComponent<FluentValidator>(52);
                formBuilder.CloseComponent();
                // This switches between the skeleton and the field grid. The flag turns false only
                // once, at the end of the first render's work.
                if (notloaded)
                {
                    formBuilder.OpenComponent<SkeletonSpare>(53);
                    formBuilder.CloseComponent();
                }
                else
                {
                    formBuilder.OpenElement(54, "div");
                    formBuilder.AddAttribute(55, "class", "container-fluid");

                    formBuilder.OpenElement(56, "div");
                    formBuilder.AddAttribute(57, "class", "row mt-3");
                    // Each call draws one field and wires its two-way binding: the value goes in
                    // under valueName, and the setter comes back through valueName plus Changed.
                    RenderSpareField<TextboxField, string>(formBuilder, 58, "Spare1", "CustomTextValue", PageData.Spare1, value => PageData.Spare1 = value);
                    RenderSpareField<TextboxField, string>(formBuilder, 59, "Spare2", "CustomTextValue", PageData.Spare2, value => PageData.Spare2 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(60, "div");
                    formBuilder.AddAttribute(61, "class", "row mt-3");
                    RenderSpareField<TextboxField, string>(formBuilder, 62, "Spare3", "CustomTextValue", PageData.Spare3, value => PageData.Spare3 = value);
                    RenderSpareField<TextboxField, string>(formBuilder, 63, "Spare4", "CustomTextValue", PageData.Spare4, value => PageData.Spare4 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(64, "div");
                    formBuilder.AddAttribute(65, "class", "row mt-3");
                    RenderSpareField<TextboxField, string>(formBuilder, 66, "Spare5", "CustomTextValue", PageData.Spare5, value => PageData.Spare5 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(67, "div");
                    formBuilder.AddAttribute(68, "class", "row mt-3");
                    // The same helper works with another field component and value type, here
                    // DatePickerField with DateTime?.
                    RenderSpareField<DatePickerField, DateTime?>(formBuilder, 69, "SpareDate1", "CustomDateValue", PageData.SpareDate1, value => PageData.SpareDate1 = value);
                    RenderSpareField<DatePickerField, DateTime?>(formBuilder, 70, "SpareDate2", "CustomDateValue", PageData.SpareDate2, value => PageData.SpareDate2 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(71, "div");
                    formBuilder.AddAttribute(72, "class", "row mt-3");
                    RenderSpareField<TimePickerField, DateTime?>(formBuilder, 73, "SpareTime1", "CustomTimeValue", PageData.SpareTime1, value => PageData.SpareTime1 = value);
                    RenderSpareField<TimePickerField, DateTime?>(formBuilder, 74, "SpareTime2", "CustomTimeValue", PageData.SpareTime2, value => PageData.SpareTime2 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(75, "div");
                    formBuilder.AddAttribute(76, "class", "row mt-3");
                    RenderSpareField<NumericField, long?>(formBuilder, 77, "SpareNum1", "CustomNumericValue", PageData.SpareNum1, value => PageData.SpareNum1 = value);
                    RenderSpareField<NumericField, long?>(formBuilder, 78, "SpareNum2", "CustomNumericValue", PageData.SpareNum2, value => PageData.SpareNum2 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(79, "div");
                    formBuilder.AddAttribute(80, "class", "row mt-3");
                    RenderSpareField<NumericField, long?>(formBuilder, 81, "SpareNum3", "CustomNumericValue", PageData.SpareNum3, value => PageData.SpareNum3 = value);
                    RenderSpareField<NumericField, long?>(formBuilder, 82, "SpareNum4", "CustomNumericValue", PageData.SpareNum4, value => PageData.SpareNum4 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(83, "div");
                    formBuilder.AddAttribute(84, "class", "row mt-3");
                    // Dropdowns bind the selected id as int?, take their T list as the data
                    // source, open the value editor through editSpareNItem and capture themselves
                    // into spareDDN for diagClosed.
                    RenderSpareDropDown(formBuilder, 85, "SpareDropDown1", TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, value => PageData.SpareDropDown1 = value, value => spareDD1 = (DropDownListField<SpareDropdownValuesT>)value);
                    RenderSpareDropDown(formBuilder, 86, "SpareDropDown2", TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, value => PageData.SpareDropDown2 = value, value => spareDD2 = (DropDownListField<SpareDropdownValuesT>)value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(87, "div");
                    formBuilder.AddAttribute(88, "class", "row mt-3");
                    RenderSpareDropDown(formBuilder, 89, "SpareDropDown3", TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, value => PageData.SpareDropDown3 = value, value => spareDD3 = (DropDownListField<SpareDropdownValuesT>)value);
                    RenderSpareDropDown(formBuilder, 90, "SpareDropDown4", TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, value => PageData.SpareDropDown4 = value, value => spareDD4 = (DropDownListField<SpareDropdownValuesT>)value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(91, "div");
                    formBuilder.AddAttribute(92, "class", "row mt-3");
                    RenderSpareField<CheckBoxField, bool?>(formBuilder, 93, "SpareBool1", "CustomCheckBoxValue", PageData.SpareBool1, value => PageData.SpareBool1 = value);
                    RenderSpareField<CheckBoxField, bool?>(formBuilder, 94, "SpareBool2", "CustomCheckBoxValue", PageData.SpareBool2, value => PageData.SpareBool2 = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(95, "div");
                    formBuilder.AddAttribute(96, "class", "row mt-3");
                    RenderSpareField<CheckBoxField, bool?>(formBuilder, 97, "SpareBool3", "CustomCheckBoxValue", PageData.SpareBool3, value => PageData.SpareBool3 = value);
                    RenderSpareField<CheckBoxField, bool?>(formBuilder, 98, "SpareBool4", "CustomCheckBoxValue", PageData.SpareBool4, value => PageData.SpareBool4 = value);
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();
                }
                // The Save button and the summary are left out in layout editing mode. They still
                // sit inside the fieldset, so they share its disabled state.
                if (!_isEditing)
                {
                    formBuilder.OpenElement(99, "div");
                    // Android and iOS get a different button container class.
                    formBuilder.AddAttribute(100, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                    formBuilder.AddMarkupContent(101, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                    formBuilder.OpenComponent<ValidationSummary>(102);
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }
                formBuilder.CloseElement();
            }));
            builder.AddComponentReferenceCapture(103, value => mainForm = (EditForm)value);
            builder.CloseComponent();
            builder.CloseElement();

            // A decorative strip and a page-wide style block follow. The ToastTopE class gives the
            // error toast its color.
            builder.AddMarkupContent(104, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(105, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>");
        }

        //Shows a spare field, or its rename control for admins while editing the layout
        private void RenderSpareField<TField, TValue>(RenderTreeBuilder builder, int sequence, string fieldName, string valueName, TValue value, Action<TValue> setValue) where TField : IComponent
        {
            // The region gives each call its own sequence space, so the fixed numbers 0 to 10
            // below collide neither with the caller's numbers nor with other calls. Outside
            // editing mode the input is drawn. In editing mode admins get a rename control, and
            // everyone else gets nothing for this field.
            builder.OpenRegion(sequence);
            if (!_isEditing)
            {
                builder.OpenComponent<TField>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                // The field passes Disabled on as Enabled, so the EditQuotes flag itself goes in:
                // like the form fieldset, the field is locked only when EditQuotes is false.
                builder.AddComponentParameter(2, "Disabled", permMethods.Permission.EditQuotes);
                builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(4, "renameFields", renameFields);
                builder.AddComponentParameter(5, "nameOfString", fieldName);
                // On blur the field reports through setMessageStore with its name, so that field's
                // validation state refreshes.
                builder.AddComponentParameter(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(7, "defaultNameOfString", fieldName);
                builder.AddComponentParameter(8, valueName, value);
                // For example, valueName CustomTextValue gives the callback
                // CustomTextValueChanged. An edit calls setValue, for instance PageData.Spare1 =
                // value, and the EventCallback re-renders this component afterwards.
                builder.AddComponentParameter(9, valueName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 10, fieldName);
            }
            builder.CloseRegion();
        }

        //Shows a spare dropdown, or its rename control for admins while editing the layout
        private void RenderSpareDropDown(RenderTreeBuilder builder, int sequence, string fieldName, ObservableCollection<SpareDropdownValuesT> items, Action<string> editCalled, int? value, Action<int?> setValue, Action<object> captureReference)
        {
            // Uses the same region scheme as RenderSpareField. Items show their Value as text and
            // bind SpareDropdownValueID as the selected value.
            builder.OpenRegion(sequence);
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListField<SpareDropdownValuesT>>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "showClear", true);
                builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditQuotes);
                builder.AddComponentParameter(4, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(5, "renameFields", renameFields);
                builder.AddComponentParameter(6, "nameOfString", fieldName);
                builder.AddComponentParameter(7, "DataSource", items);
                builder.AddComponentParameter(8, "itemText", "Value");
                builder.AddComponentParameter(9, "itemValue", "SpareDropdownValueID");
                builder.AddComponentParameter(10, "focussedPassMS", new Action<bool>(setFocused));
                builder.AddComponentParameter(11, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(12, "editCalled", editCalled);
                builder.AddComponentParameter(13, "defaultNameOfString", fieldName);
                builder.AddComponentParameter(14, "CustomDropDownValue", value);
                builder.AddComponentParameter(15, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                // Passes the instance to the caller's capture action, which stores it in the
                // spareDDN field that matches this dropdown.
                builder.AddComponentReferenceCapture(16, captureReference);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                // Non-admins in editing mode see nothing for this dropdown.
                RenderRenameField(builder, 17, fieldName);
            }
            builder.CloseRegion();
        }

        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string fieldName)
        {
            // A region of its own, because the two helpers call this method with different
            // sequence numbers, 10 and 17.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            // A rename is reported through fieldUpdated and then on to the host's
            // fieldUpdatedCasc.
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", fieldName);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        public async ValueTask DisposeAsync()
        {
            // Drops the fetched values, clears the menu items and releases the object reference,
            // the same cleanup that Dispose does.
            _spareDropDownValues = null;
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Repeats the DisposeAsync cleanup, so the same steps run whichever of the two disposal
        /// paths is taken.
        /// </summary>
        public async void Dispose()
        {
            _spareDropDownValues = null;
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }




}
