/*
 * Shows a one-step guide tooltip, optionally over a greyed-out page overlay, for the element
 * selected by targetID, and records when the user dismisses it. On the first render it sets the
 * HTTP token, reads a company id from "/GetAllCompanyCatId", asks the injected gm service for the
 * next guide popup for this component's id, and appends it to the shared gm.guides list. That
 * entry's show flag decides whether the tooltip opens. Guides not yet completed are also watched
 * through PropertyChanged, so later changes fetch the popup again and reapply it. The "OK, got it"
 * button marks the matching gm.guidesLocal entry complete and sends that state to the server
 * through gm. Disposal unhooks the handlers and empties gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Calendars;
using System.Text.Json;
using System.Net.Http;
using Microsoft.JSInterop.Implementation;
using Microsoft.JSInterop.Infrastructure;
using System.ComponentModel;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.Design;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Newtonsoft.Json;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{

    [Route("/GenericControls/TextBox")]
    public class GuideNotificationCustomerCreate : ComponentBase, IAsyncDisposable, IDisposable
    {
        private DotNetObjectReference<GuideNotificationCustomerCreate> ObjectReference;
        private bool shouldRender;
        public bool isOpen = false;
        public string warningText;
        /// <summary>
        /// Holds the response body of "/GetAllCompanyCatId" as-is and is passed to every gm call;
        /// it stays null until the first-render setup has read it.
        /// </summary>
        public string companyID;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        Syncfusion.Blazor.Notifications.SfToast ToastObjHE;
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Selector handed to the tooltip as its Target; OnOpen strips every "#" before reporting
        /// it, so "#btnSave" is reported as "btnSave".
        /// </summary>
        [Parameter]
        public string targetID { get; set; }
        [Parameter]
        public Position position { get; set; }

        /// <summary>
        /// Called with the target id, without "#", each time the tooltip starts opening; it is
        /// skipped when either this callback or targetID is null.
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }

        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter]
        public bool hiZ
        {
            get;
            set;
        }

        /// <summary>
        /// Spliced as text into the z-index of three CSS rules, after which the stylesheet appends
        /// " !important", so it must be a bare CSS z-index value.
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";

        /// <summary>
        /// Text shown in the tooltip body; the guide's guideMessage overwrites it whenever a guide
        /// entry is applied.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        /// <summary>
        /// Key matched against guideMessageData.id in both gm.guides and gm.guidesLocal and passed
        /// to every gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }

        /// <summary>
        /// When true and the guide is visible, the overlay div gets the greyOutguidecustcre class,
        /// a fixed layer at the top-left sized 110% of the viewport each way.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;

        public bool? styleCol;
        Syncfusion.Blazor.Popups.SfTooltip toolTipG;
        /// <summary>
        /// Container element for the tooltip popup.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";
        [Inject]
        private HttpService httpService { get; set; }

        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; }
        [Parameter]
        public bool top { get; set; } = true;
        /// <summary>
        /// Main visibility flag: it controls the overlay, switches the tooltip between its visible
        /// and hidden CSS classes, and gates the completion update in dismissTT and
        /// updateCompleted. Because it is also a parameter, a parent re-render that passes it can
        /// overwrite the value set here.
        /// </summary>
        [Parameter]
        public bool visibles { set; get; }
        /// <summary>
        /// Fades the tooltip in and out over 150 ms each, with no delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Syncfusion.Blazor.Popups.Effect.FadeIn
            },
            Close = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton
        {
            Content = "Save",
            IsPrimary = true
        };
        [Parameter]
        public bool absol { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Shared guide service: it holds the guides and guidesLocal lists and makes the server
        /// calls for fetching, wait-flagging and completing popups.
        /// </summary>
        [Inject]
        private GuideMethodsLogCustomerCreate gm { get; set; }

        public bool overrideren { get; set; } = false;

        public void OnTooltipRender(TooltipEventArgs args)
        {
        }
        public bool Checked { get; set; } = true;
        [Parameter]
        public bool isTopTooltip { get; set; } = false;

        private async void Opened(TooltipEventArgs args)
        {
        }
        public string zStyle = "e-tooltip-css-guide";

        private async void OnCollisions(TooltipEventArgs args)
        {

        }
        /// <summary>
        /// Raised by the tooltip as it starts opening; it only reports the target id to the parent.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Shows the guide and asks for a re-render; it always returns true. StateHasChanged is
        /// called directly, so callers must already be on the renderer's context.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the overlay and switches the tooltip to its hidden class without calling the
        /// server; it always returns true.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Same effect as triggerReOpen; the flag argument is not read.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Setup runs after the first render, not at initialization, because the toolTipG reference
        /// is only captured during rendering and checkVisXInit needs it to call OpenAsync.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The token is set before the two requests that follow, which rely on it.
                await httpService.setToken();
                // A new CancellationToken can never be cancelled, so the request ends only on
                // completion or on the client's own timeout.
                var cancellationToken = new CancellationToken();
                var options = new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The raw response string becomes the company id; nothing checks or trims it.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // A null result means no popup is pending, and then nothing is added.
                guideMessageData t = await gm.getNextGuidePopup(id, companyID.ToString());
                if (t != null)
                {
                    // Appended without a duplicate check; later lookups use FirstOrDefault, so an
                    // older entry with the same id wins over this one.
                    gm.guides.Add(t);
                }

                // Any exception during lookup and subscription is swallowed, and shouldRender is
                // still set.
                try
                {
                    guideMessageData g = gm.guides.FirstOrDefault(x => x.id == id);
                    if (g != null)
                    {
                        // Only guides not yet marked "1" are watched for property changes;
                        // completed ones just get their current show flag applied once.
                        if (g.hasCompleted == "0")
                        {
                            g.PropertyChanged += checkVisX;
                        }
                        // This is an async void call and is not awaited, so the first-render setup
                        // finishes while it may still be opening the tooltip.
                        checkVisXInit();
                    }
                }
                catch (Exception)
                {

                }
                shouldRender = true;
            }

        }
        
        /// <summary>
        /// Applies the stored guide entry once: it copies the message and opens or hides the guide
        /// from its show flag. A missing entry throws on g.guideMessage, and the catch ends the
        /// method with nothing changed. The false branch does not request a render, so the hidden
        /// state only shows on the next render.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                guideMessageData g = gm.guides.FirstOrDefault(x => x.id == id);

                dataPass = g.guideMessage;
                if (g.show == false)
                {
                    visibles = false;
                }

                if (g.show == true)
                {
                    visibles = true;
                    // toolTipG is null if the reference capture has not run yet; then only the CSS
                    // class switch shows the tooltip.
                    if (toolTipG != null)
                    {
                        await toolTipG.OpenAsync();
                    }

                    // InvokeAsync marshals the re-render onto the renderer's context, because this
                    // runs after an await.
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Runs on every PropertyChanged of a watched guide, whichever property changed. It ignores
        /// the sender and fetches the next popup from the server again, so the result can differ
        /// from the entry that raised the event. A null result leaves the current state unchanged.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            guideMessageData g = await gm.getNextGuidePopup(id, companyID.ToString());
            if (g == null)
            {
                return;
            }

            dataPass = g.guideMessage;
            if (g.show == false)
            {
                visibles = false;
                // Unlike checkVisXInit, this branch requests a render when hiding, because the
                // event can arrive outside any render cycle.
                await InvokeAsync(StateHasChanged);
            }

            if (g.show == true)
            {
                visibles = true;
                if (toolTipG != null)
                {
                    await toolTipG.OpenAsync();
                }

                await InvokeAsync(StateHasChanged);
            }


        }
        /// <summary>
        /// Sends the wait flag "0" for this guide and closes the tooltip popup. It returns true on
        /// success and false when companyID is "" or any step throws. It does not change visibles,
        /// so the overlay and CSS class stay as they are. Before setup has stored companyID, the
        /// null passes the empty check, ToString throws, and the catch returns false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                    if (toolTipG != null)
                    {
                        await toolTipG.CloseAsync();
                    }

                    // Cleared only after the server call and the close have both succeeded.
                    isOpen = false;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Click handler for the "OK, got it" button. Only while visible, it marks the guidesLocal
        /// entry as completed and persists that with the entry's table name. It then always hides
        /// the guide and re-renders, even if no entry exists or the server call fails, since those
        /// exceptions are swallowed.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {

            try
            {
                if (visibles == true)
                {
                    try
                    {
                        // The local flag is set before the server call, so it stays "1" even if
                        // the update throws.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        // Both arguments read the same guidesLocal entry: this id, the completed
                        // flag "1" and the entry's tableName, with the company id.
                        await gm.updateGuidePopups
                       (
                      null,
                      id,
                      "1" ,
                      null,
                      companyID,
                      gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }
                visibles = false;
                StateHasChanged();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Awaitable version of dismissTT with an optional wait in milliseconds before marking
        /// completion; for example, 500 waits half a second. visibles is checked before the wait,
        /// so the guide is still marked complete if it was hidden during the delay.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {

            try
            {
                if (visibles == true)
                {
                    try
                    {
                        if (delay != null)
                        {
                            await Task.Delay(delay.Value);
                        }
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        await gm.updateGuidePopups
                       (
                      null,
                      id,
                      "1",
                      null,
                      companyID,
                      gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }
                // Hiding happens whether or not marking succeeded, so the guide never stays on
                // screen after this call.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Hand-built render tree. The sequence numbers are fixed literals that Blazor's diffing
        /// relies on, so each must stay unique and tied to its position; when adding nodes, use new
        /// numbers rather than renumbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay exists only while visible; the tooltip below is always rendered.
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguidecustcre" : "");
                builder.AddMarkupContent(3, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }
            builder.AddMarkupContent(5, "\n");
            // The tooltip stays mounted in both states and is hidden through its CSS class, so
            // toolTipG stays valid for OpenAsync and CloseAsync.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // The "-inv" class matches the visible one except for visibility:hidden, so the popup
            // keeps its layout but cannot be seen.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidecustcre" : "e-tooltip-css-guidecustcre-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky with click opening: it stays open until closed in code or by the user, not on
            // hover-out.
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.AddMarkupContent(22, "\n\n        ");
                tooltipBuilder.OpenComponent<TooltipTemplates>(23);
                tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(25, "\n\n                ");
                    contentBuilder.OpenElement(26, "div");
                    contentBuilder.AddAttribute(27, "id", "democontent");
                    contentBuilder.AddAttribute(28, "class", "democontentGN");
                    contentBuilder.AddMarkupContent(29, "\n                    ");
                    contentBuilder.OpenElement(30, "div");
                    contentBuilder.AddAttribute(31, "class", "info");
                    contentBuilder.AddMarkupContent(32, "\n                    ");
                    contentBuilder.OpenElement(33, "h5");
                    contentBuilder.AddAttribute(34, "class", "row info");
                    contentBuilder.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    // AddContent renders the message as text, not markup, so HTML inside
                    // guideMessage is shown literally.
                    contentBuilder.AddContent(36, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(37, "\n\n                        ");
                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(40);
                    contentBuilder.AddAttribute(41, "type", "button");
                    // Prevents the browser default for key presses on the button.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    // The button closes through dismissTT, which also records completion on the
                    // server.
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(45, "\n                    ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(46, "\n                ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(47, "\n            ");
                }));
                tooltipBuilder.CloseComponent();
                tooltipBuilder.AddMarkupContent(48, "\n\n\n\n    ");
            }));
            // Captures the tooltip instance after each render; before the first render it is null,
            // which is why every use checks for null.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\n\n");
            // Wrapped content is rendered next to the tooltip, not inside it.
            builder.AddContent(51, ChildContent);
            builder.AddMarkupContent(52, "\n\n\n");
            // The stylesheet is emitted on every render so that changes to zind take effect; it
            // also sets overflow:hidden on html and body while this component is on the page.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54,
                "\n" +
                "    html,\n" +
                "    body,\n" +
                "    #container {\n" +
                "        overflow: hidden;\n" +
                "    }\n" +
                "\n" +
                "    .ttwab{\n" +
                "        z-index: 100000;\n" +
                "        position: absolute;\n" +
                "    }\n" +
                "\n" +
                "    .ttwnone {\n" +
                "        z-index: 100000;\n" +
                "    }\n" +
                "\n" +
                "    .e-tooltip-css-guidecustcre {\n" +
                "        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n" +
                "        border: none !important;\n" +
                "        background-color: #a734aec7 !important;\n" +
                "        opacity: 1 !important;\n" +
                "        z-index: ");
            // The same zind value is used in the visible, hidden and overlay rules, so the overlay
            // and tooltip share one stacking level.
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56,
                " !important;\n" +
                "        border-radius: 10px;\n" +
                "        visibility: visible;\n" +
                "        /* overflow:hidden;*/\n" +
                "    }\n" +
                "\n" +
                "    .e-tooltip-css-guidecustcre-inv {\n" +
                "        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n" +
                "        border: none !important;\n" +
                "        background-color: #a734aec7 !important;\n" +
                "        opacity: 1 !important;\n" +
                "        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58,
                " !important;\n" +
                "        border-radius: 10px;\n" +
                "        visibility:hidden;\n" +
                "        /* overflow:hidden;*/\n" +
                "    }\n" +
                "\n" +
                "    .greyOutguidecustcre {\n" +
                "        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60,
                " !important;\n" +
                "        background-color: #42424273 !important;\n" +
                "        height: 110% !important;\n" +
                "        position: fixed;\n" +
                "        width: 110% !important;\n" +
                "        top: 0px;\n" +
                "        left: 0px;\n" +
                "    }\n" +
                "   \n" +
                "    .wrapper {\n" +
                "     /*   text-transform: uppercase;*/\n" +
                "       /* background: #ececec;*/\n" +
                "     /*   color: #555;*/\n" +
                "      /*  cursor: help;*/\n" +
                "        font-family: Roboto !important;\n" +
                "        font-size: 18px !important;\n" +
                "       /* margin: 100px 75px 10px 75px;\n" +
                "        padding: 15px 20px;*/\n" +
                "        position: relative;\n" +
                "        /*text-align: center;\n" +
                "        width: 200px;*/\n" +
                "        -webkit-transform: translateZ(0); /* webkit flicker fix */\n" +
                "        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n" +
                "    }\n" +
                "\n" +
                "    .democontentGN {\n" +
                "        display: flex;\n" +
                "        align-items: center;\n" +
                "        justify-content: center;\n" +
                "        height: 100%;\n" +
                "        overflow: hidden;\n" +
                "    }\n" +
                "\n" +
                "    .info a {\n" +
                "        color: #2FA1E3;\n" +
                "    }\n" +
                "\n" +
                "    .info {\n" +
                "        padding-left: 11px;\n" +
                "        padding-right: 11px;\n" +
                "    }\n" +
                "\n" +
                "\n" +
                "        .wrapper .tooltip {\n" +
                "            background: #1496bb;\n" +
                "            bottom: 100%;\n" +
                "            color: #fff;\n" +
                "            display: block;\n" +
                "            left: -50px;\n" +
                "            margin-bottom: 15px;\n" +
                "            opacity: 0;\n" +
                "            padding: 20px;\n" +
                "     /*       pointer-events: none;*/\n" +
                "            position: absolute;\n" +
                "            border-radius: 5px;\n" +
                "            width: 200px;\n" +
                "            -webkit-transform: translateY(10px);\n" +
                "            -moz-transform: translateY(10px);\n" +
                "            -ms-transform: translateY(10px);\n" +
                "            -o-transform: translateY(10px);\n" +
                "            transform: translateY(10px);\n" +
                "            -webkit-transition: all .25s ease-out;\n" +
                "            -moz-transition: all .25s ease-out;\n" +
                "            -ms-transition: all .25s ease-out;\n" +
                "            -o-transition: all .25s ease-out;\n" +
                "            transition: all .25s ease-out;\n" +
                "            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            opacity: 1;\n" +
                "             font-size: 18px !important;\n" +
                "            font-family: Roboto !important;\n" +
                "         }\n" +
                "\n" +
                "\n" +
                "        .wrapper .tooltipbottom {\n" +
                "            background: #1496bb;\n" +
                "            bottom: 100%;\n" +
                "            color: #fff;\n" +
                "            display: block;\n" +
                "            left: -50px;\n" +
                "            margin-bottom: 5px;\n" +
                "            opacity: 0;\n" +
                "            padding: 20px;\n" +
                "            /*       pointer-events: none;*/\n" +
                "            position: absolute;\n" +
                "            border-radius: 5px;\n" +
                "            width: 200px;\n" +
                "            -webkit-transform: translateY(140%);\n" +
                "            -moz-transform: translateY(140%);\n" +
                "            -ms-transform: translateY(140%);\n" +
                "            -o-transform: translateY(140%);\n" +
                "            transform: translateY(140%);\n" +
                "            -webkit-transition: all .25s ease-out;\n" +
                "            -moz-transition: all .25s ease-out;\n" +
                "            -ms-transition: all .25s ease-out;\n" +
                "            -o-transition: all .25s ease-out;\n" +
                "            transition: all .25s ease-out;\n" +
                "            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n" +
                "            opacity: 1;\n" +
                "            font-size: 18px !important;\n" +
                "            font-family: Roboto !important;\n" +
                "        }\n" +
                "\n" +
                "\n" +
                "\n" +
                "\n" +
                "            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n" +
                "            .wrapper .tooltip:before {\n" +
                "                bottom: -20px;\n" +
                "                content: \" \";\n" +
                "                display: block;\n" +
                "                height: 20px;\n" +
                "                left: 0;\n" +
                "                position: absolute;\n" +
                "                width: 100%;\n" +
                "            }\n" +
                "\n" +
                "            /* CSS Triangles - see Quinn's post */\n" +
                "            .wrapper .tooltip:after {\n" +
                "                border-left: solid transparent 10px;\n" +
                "                border-right: solid transparent 10px;\n" +
                "                border-top: solid #1496bb 10px;\n" +
                "                bottom: -10px;\n" +
                "                content: \" \";\n" +
                "                height: 0;\n" +
                "                left: 50%;\n" +
                "                margin-left: -13px;\n" +
                "                position: absolute;\n" +
                "                width: 0;\n" +
                "            }\n" +
                "\n" +
                "\n" +
                "        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n" +
                "        .wrapper .tooltipbottom:before {\n" +
                "            bottom: 100%;\n" +
                "            content: \" \";\n" +
                "            display: block;\n" +
                "            height: 20px;\n" +
                "            left: 0;\n" +
                "            position: absolute;\n" +
                "            width: 100%;\n" +
                "        }\n" +
                "\n" +
                "        /* CSS Triangles - see Quinn's post */\n" +
                "        .wrapper .tooltipbottom:after {\n" +
                "            border-left: solid transparent 10px;\n" +
                "            border-right: solid transparent 10px;\n" +
                "            border-bottom: solid #1496bb 10px;\n" +
                "            bottom: 100%;\n" +
                "            content: \" \";\n" +
                "            height: 0;\n" +
                "            left: 50%;\n" +
                "            margin-left: -13px;\n" +
                "            position: absolute;\n" +
                "            width: 0;\n" +
                "        }\n" +
                "\n" +
                "      /*  .wrapper:hover .tooltip {\n" +
                "            opacity: 1;\n" +
                "            pointer-events: auto;\n" +
                "            -webkit-transform: translateY(0px);\n" +
                "            -moz-transform: translateY(0px);\n" +
                "            -ms-transform: translateY(0px);\n" +
                "            -o-transform: translateY(0px);\n" +
                "            transform: translateY(0px);\n" +
                "        }*/\n" +
                "\n" +
                "    /* IE can just show/hide with no transition */\n" +
                "    .lte8 .wrapper .tooltip {\n" +
                "        display: none;\n" +
                "    }\n" +
                "\n" +
                "    .lte8 .wrapper:hover .tooltip {\n" +
                "        display: block;\n" +
                "    }\n" +
                "\n" +
                "\n" +
                "\n" +
                "\n");
            builder.CloseElement();
        }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public Double? closeDelayShut { get; set; }

        /// <summary>
        /// Detaches checkVisX from every entry in gm.guides, then empties that list. Because the
        /// list lives on the injected service, clearing it also removes entries for any other
        /// holder of the same gm instance. The tooltip and the object reference are disposed last.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var item in gm.guides)
            {
                if (item != null)
                {
                    item.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null)
                {
                    gm.guides.Clear();
                }
            }
            if (toolTipG != null)
            {
                toolTipG.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public bool CanRender { get; set; }

        /// <summary>
        /// Repeats the DisposeAsync teardown for callers that use the synchronous interface;
        /// running both is harmless for the handler removal, since the list is already empty the
        /// second time.
        /// </summary>
        public async void Dispose()
        {
            foreach (var item in gm.guides)
            {
                if (item != null)
                {
                    item.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null)
                {
                    gm.guides.Clear();
                }
            }
            if (toolTipG != null)
            {
                toolTipG.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        private int ddParentID { get; set; } = 0;
        /// <summary>
        /// Disposes only the object reference and leaves the guide handlers and list untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

}
