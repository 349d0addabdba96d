using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Collections.ObjectModel;

using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;


using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;

using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.TextBox;

using Microsoft.AspNetCore.Http;
using System.Net;
using Microsoft.AspNetCore.Components.Authorization;

using Global = mibetix.shared.ModelsCore;

using static System.Net.WebRequestMethods;


namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
#if false // ScreenSizeJSInterop is built once, in 001 (mibetix.Administration.ScreenSizeJSInterop); this copy stays out of the build.
    /// <summary>
    /// Wraps one JavaScript module. Every method awaits the same import task, so each instance
    /// imports the module at most once.
    /// </summary>
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // Lazy puts off the dynamic import until a method first needs it. The path points into
            // this library's static web assets under _content.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.MelbeVik.Pages.Purchasing/ScreenSizeJSInterop.js").AsTask());
        }

        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

        /// <summary>
        /// Opens a link in the given browser target
        /// </summary>
        /// <param name="link"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public async ValueTask<bool> openLink(string link, string target)
        {

            // Returns true once the JavaScript call completes. A script error comes back as an
            // exception, not as false.
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openLink", link, target);
            return true;
        }

        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }

        /// <summary>
        /// bytesBase64 must already be Base64 text, because the file content crosses interop as a
        /// string.
        /// </summary>
        public async ValueTask<bool> saveAsFile(string filename, string bytesBase64)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("saveAsFile", filename, bytesBase64);
            return true;
        }

        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }


        public async ValueTask DisposeAsync()
        {
            // Disposes only if the import was started. Reading Value here otherwise would import
            // the module just to dispose it.
            if (moduleTask.IsValueCreated)
            {
                // Any exception from awaiting or disposing the module is caught, so DisposeAsync
                // does not throw from here.
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch (Exception ex)
                {
                }

            }
        }
    }
#endif

    /// <summary>
    /// Confirmation dialog that clones either the supplier fetched by CustomerID or, when
    /// CustomerID is null, each entry of the cascaded selection.
    /// </summary>
    [Route("/Purchasing/SuppliersPages/SuppliersClone")]

    public class SuppliersClone : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Comes from an ancestor's cascading value named "selectedConts" and is read only when
        /// CustomerID is null. It must be non-null in that case.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private List<MiniCustomerSearch> selectedContacts { get; set; }


        /// <summary>
        /// Called with true after the clone requests finish and the dialog hides. It is not called
        /// on No, and it must be set before Yes is clicked.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        DotNetObjectReference<SuppliersClone> ObjectReference;

        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        // Defines the dialog's position at the center of the window
        public string Xvalue = "center";
        public string Yvalue = "center";
        private SfDialog DialogObj;

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Null selects the batch path. A later openDialog call with null clears an earlier id.
        /// </summary>
        public int? CustomerID = null;

        public async void openDialog(int? customerID=null)
        {
            if (customerID!=null)
            {
                CustomerID = customerID;
            }
            else
            {
                CustomerID = null;
            }

            await DialogObj.ShowAsync();
        }
        // Trigger function when checkbox is changed

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<Boolean> arg)
        {
            var parts = arg.Value.ToString().Split(' ');
            this.Xvalue = parts[0];
            this.Yvalue = parts.Length > 1 ? parts[1] : this.Yvalue;
            StateHasChanged();
        }

        SfSpinner SpinnerObj;


        private async void OnOKClick()

        {
            // The timestamp is taken once, so every clone from one click carries the same datet.
            DateTime datet = DateTimeProvider.Now;

            var RequistionSearchList = new ObservableCollection<Customers>();
            
            // The spinner reference is filled in by the render capture and can be null before
            // that.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            cloneCustomerData args;
            try
            {
            if (CustomerID!=null)
            {
                // setToken is awaited before every request made through the shared HttpClient.
                await httpService.setToken();

                // Case-sensitive names mean properties must match exactly. Preserve reads and
                // writes $id/$ref metadata, so the service must use it too. MaxDepth 128 doubles
                // the default of 64.
                var result = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + CustomerID,
                                                                options: new JsonSerializerOptions
                                                                {
                                                                    PropertyNameCaseInsensitive = false,
                                                                    ReferenceHandler = ReferenceHandler.Preserve,
                                                                    MaxDepth = 128
                                                                });

                args = new cloneCustomerData()
                {
                    cust = result,
                    datet = datet

                };

                await httpService.setToken();

                var response = await _httpClient.PostAsJsonAsync("/CloneCustSuppSite", args,
                                                                 options: new JsonSerializerOptions
                                                                 {
                                                                     PropertyNameCaseInsensitive = false,
                                                                     ReferenceHandler = ReferenceHandler.Preserve,
                                                                     MaxDepth = 128
                                                                 });

                //get the response back
                var menuitem = await response.Content.ReadFromJsonAsync<Customers>(options: new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

            }
            else
            {
                // One POST per selected entry, each awaited in turn, so requests never overlap. An
                // empty list sends nothing but still closes the dialog and reports true.
                foreach (var requi in selectedContacts)
                {

                    args = new cloneCustomerData()
                    {
                        mcust = requi,
                        datet = datet

                    };

                    await httpService.setToken();

                    var response = await _httpClient.PostAsJsonAsync("/CloneCustSuppSite", args,
                                                                     options: new JsonSerializerOptions
                                                                     {
                                                                         PropertyNameCaseInsensitive = false,
                                                                         ReferenceHandler = ReferenceHandler.Preserve,
                                                                         MaxDepth = 128
                                                                     });

                    //get the response back
                    var menuitem = await response.Content.ReadFromJsonAsync<Customers>(options: new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }
            }
            }
            catch (Exception)
            {
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
                await DialogObj.HideAsync();
                dialogClosed(false);
                return;
            }

            // Order: hide the spinner, hide the dialog, then tell the caller.
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();
            dialogClosed(true);
        }


        /// <summary>
        /// no for User request, close dialog
        /// </summary>
        private void OnCancelClick()
        {
            // Closes without cloning and without calling dialogClosed.
            DialogObj.HideAsync();
        }


        /// <summary>
        /// Import from cascading value
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <param name="firstRender"></param>
        /// <returns></returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created once on the first render and released by either dispose method.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        public async void DisposeOld() { ObjectReference?.Dispose(); }

        /// <summary>
        /// Sequence numbers are fixed per call site so the renderer can diff. The spinner sits
        /// outside the dialog with ZIndex 1001, one above the dialog's 1000, so it shows over the
        /// modal.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddComponentParameter(1, "Size", "80");
            builder.AddComponentParameter(2, "ZIndex", "1001");
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<SpinnerTemplates>(4);
                spinnerContent.AddComponentParameter(5, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(6);
                    template.CloseComponent();
                }));
                spinnerContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(7, reference => SpinnerObj = (SfSpinner)reference);
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "id", "targetSuppliersClone");
            builder.OpenComponent<SfDialog>(11);
            builder.AddComponentParameter(12, "Width", "250px");
            builder.AddComponentParameter(13, "ZIndex", 1000d);
            // Starts hidden; openDialog shows it through ShowAsync.
            builder.AddComponentParameter(14, "Visible", false);
            builder.AddComponentParameter(15, "IsModal", true);
            builder.AddComponentParameter(16, "ShowCloseIcon", true);
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<DialogTemplates>(18);
                dialogContent.AddComponentParameter(19, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(20, "<div style=\"text-align: left;font-weight:350;\">Clone Suppliers</div>");
                }));
                dialogContent.AddComponentParameter(21, "Content", (RenderFragment)(content =>
                {
                    // The same wording appears when a single CustomerID is cloned.
                    content.AddContent(22, "Are you sure you want to clone the selected Suppliers?");
                }));
                dialogContent.CloseComponent();

                dialogContent.OpenComponent<DialogButtons>(24);
                dialogContent.AddComponentParameter(25, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(26);
                    buttons.AddComponentParameter(27, "Content", "Yes");
                    buttons.AddComponentParameter(28, "IsPrimary", true);
                    buttons.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttons.CloseComponent();

                    buttons.OpenComponent<DialogButton>(31);
                    buttons.AddComponentParameter(32, "Content", "No");
                    buttons.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialogContent.CloseComponent();

                dialogContent.OpenComponent<DialogPositionData>(35);
                dialogContent.AddComponentParameter(36, "X", "center");
                dialogContent.AddComponentParameter(37, "Y", "center");
                dialogContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(38, reference => DialogObj = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(40, @"<style>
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

    .DialogClassSupC {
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

        public async ValueTask DisposeAsync()
        {
            // Clear empties the list object shared through the cascading value, so the ancestor
            // also sees it empty afterwards.
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            ObjectReference?.Dispose();
        }

        public void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            ObjectReference?.Dispose();
        }
    }
}
