/*
 * Renders a customer card with a Syncfusion spinner overlay, the customer's name, phone and
 * billing email when present, and a Select button that hands the current customer back through the
 * pickItemRet callback. OnParametersSet records whether dataPass changed since the last parameter
 * set, and ShouldRender returns that flag, so later re-renders happen only when a different
 * customer is passed in. After the first render the component waits one second and requests a
 * render, which takes effect only if the flag is still set. Each dispose method releases the
 * DotNetObjectReference field when it is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using System.Net.Http;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route attribute makes the component reachable by navigation at this path, as well as
    /// usable as a child component.
    /// </summary>
    [Route("/GenericControls/ProductComponent")]
    public class CustomerComponent : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject] private HttpService httpService { get; set; }
        [Parameter] public bool Disabled { get; set; } = true;
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] public IJSRuntime JsRuntimes { get; set; }
        /// <summary>
        /// Released by Dispose, DisposeAsync and DisposeOld when non-null.
        /// </summary>
        private DotNetObjectReference<CustomerComponent> ObjectReference;
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; } = default!;

        [Parameter]
        public long? OrderID { get; set; }
        [Parameter]
        public long? JobID { get; set; }

        [Parameter]
        public long? InvoiceID { get; set; }


        [Parameter]
        public MiniCustomer dataPass { get; set; }

        public MiniCustomer? dataPassPrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Save", IsPrimary = true };

        /// <summary>
        /// Runs before each render caused by new parameters, so the flag it sets decides whether
        /// that render proceeds.
        /// </summary>
        protected override void OnParametersSet()
        {
            // If the parent passes the same dataPass again, as judged by the type's != comparison,
            // the flag is false and the card is not redrawn.
            shouldRender = (dataPass != dataPassPrev);

            // Stores the current value so the next parameter set compares against it rather than
            // against an older one.
            dataPassPrev = dataPass;
        }

        /// <summary>
        /// Blazor always performs the first render whatever this returns, so the flag only gates
        /// later renders.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }



        private ProductComponentDetails productComponentDetails;

        private bool shouldRender;

        public string DocumentPath { get; set; }

        [Parameter] public Action<MiniCustomer> pickItemRet { get; set; }
        public bool Checked { get; set; } = true;


        public bool CanRender { get; set; }
        public double? latip { get; set; }
        public double? longip { get; set; }


        private int ddParentID { get; set; }
        private Excubo.Blazor.Canvas.Canvas signature_canvas;

        public async Task<bool> saveAndClose()
        {
            return true;
        }

        public async Task<bool> loadData(string data)
        {
            return true;
        }

        /// <summary>
        /// Passes the dataPass currently shown, so the callback receives whatever customer the last
        /// parameter set supplied.
        /// </summary>
        public async void pickItem()
        {
            pickItemRet(dataPass);
        }

        public async void pickItemRets(MiniCustomer args)
        {
            pickItemRet(args);
        }

        public string warningText;

        public ScreenSizeJSInterop JSscreen { get; set; }
        private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj;

        public async void openDetails()
        {
        }

        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// The delayed StateHasChanged is subject to ShouldRender, so it re-renders only while
        /// shouldRender is still true.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await Task.Delay(1000);
                StateHasChanged();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per source position and may have gaps, which lets the diff
        /// match elements whether or not the optional phone and email blocks are emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Loading overlay
            builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(0);
            builder.AddAttribute(1, "Size", "80");
            builder.AddAttribute(2, "CssClass", "e-spin-overlay");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(4);
                spinnerContent.AddAttribute(5, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(6);
                    template.CloseComponent();
                }));
                spinnerContent.CloseComponent();
                spinnerContent.AddMarkupContent(7, "\n");
            }));
            // Stores the rendered spinner instance in SpinnerObj once it exists, so other code can
            // reach the spinner through that field.
            builder.AddComponentReferenceCapture(8, value => SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "background:#555555");

            // Customer name
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row mt-4 mb-2");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col mt-3 ml-2");
            builder.AddAttribute(18, "style", "font-size: large; font-weight:500; cursor: pointer;");
            // CustomerName is read from dataPass without a null check, so dataPass must be set
            // before the component renders.
            builder.AddContent(20, dataPass.CustomerName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row mt-2 mb-2");

            // The phone row is emitted only when Phone is non-null, so an absent phone leaves no
            // empty "Tel:" line.
            if (dataPass.Phone != null)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "mt-1 ml-4 mb-2");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "style", "font-size: medium;font-style:italic");
                builder.AddMarkupContent(33, "Tel: ");
                builder.AddContent(34, dataPass.Phone.ToString());
                builder.CloseElement();
                builder.CloseElement();
            }

            // The email row follows the same rule as the phone row, keyed on BillingEmail.
            if (dataPass.BillingEmail != null)
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "mt-1 ml-4 mb-2");
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "style", "font-size: medium;font-style:italic");
                builder.AddMarkupContent(44, "Email: ");
                builder.AddContent(45, dataPass.BillingEmail.ToString());
                builder.CloseElement();
                builder.CloseElement();
            }

            // Select button
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col mb-2 mr-2");
            builder.AddAttribute(51, "style", "text-align: right;");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(53);
            // Clicking Select calls pickItem, which forwards the current dataPass to the parent's
            // pickItemRet.
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => pickItem()));
            // Stops the browser's default keypress action on the button.
            builder.AddEventPreventDefaultAttribute(55, "onkeypress", true);
            builder.AddAttribute(56, "type", "button");
            builder.AddAttribute(57, "Content", "Select");
            builder.AddAttribute(58, "CssClass", "e-success");
            builder.AddAttribute(59, "ChildContent", (RenderFragment)(buttonContent =>
            {
                buttonContent.AddMarkupContent(60, "<i class=\"fa fa-cart-plus\" aria-hidden=\"true\"></i>");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The style block targets html, body and #container, so it hides overflow on the whole
            // page for as long as this component is rendered.
            builder.AddMarkupContent(65, "<style>\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n</style>");
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// When a component implements both IAsyncDisposable and IDisposable, the Blazor renderer
        /// calls only this method.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same as DisposeAsync for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public double mapscale=0;
        public double mapscaleSave=0;
    }
}
