/*
 * Shows a modal Syncfusion dialog that asks the user to switch to a larger screen, then reveals up
 * to three check-marked lines one after another until the user dismisses it with a Got It button.
 * A parent calls openDialog, which resets the tick counter, starts a 950 ms repeating timer and
 * shows the dialog. Each tick copies the counter into addint and re-renders, and
 * BuildDialogContent draws one more line for each step of addint from 1 to 3. The dialog instance
 * is captured during rendering, so the show and hide calls work only after the first render.
 * CloseAlert and CloseCancelAlert stop the timer and report to the parent through dialogClosed,
 * and Dispose or DisposeAsync release the timer and the interop reference.
 */
using System;
using System.Text.Json;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;

using System.Collections.ObjectModel;

using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using Syncfusion.Blazor.Grids;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The component can also be reached as a page at this route, besides being placed inside
    /// another component.
    /// </summary>
    [Route("/GenericDialogs/ContinueDesktop")]
    public class ContinueDesktop : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released in DisposeOld, Dispose and DisposeAsync; the
        /// null checks let those run even if no render has happened.
        /// </summary>
        private DotNetObjectReference<ContinueDesktop> ObjectReference;

        /// <summary>
        /// Called with false when the Got It button closes the dialog and with true from
        /// CloseCancelAlert; it is invoked without a null check, so a parent that uses either close
        /// path must set it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// Called with true by emailLink, also without a null check.
        /// </summary>
        [Parameter]
        public Action<bool> emailClient { get; set; }		

        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it stays null until the component
        /// has rendered once.
        /// </summary>
        SfDialog DialogObjLoad;

        private SfGrid<SpareDropdownValues> spareDataGrid;

        public int markint { get; set; } = 0;

        /// <summary>
        /// Step of the reveal read by BuildDialogContent: 1 shows the first check line, 2 the first
        /// two, 3 all three; 0 or any other value shows none.
        /// </summary>
        public int addint { get; set; } = 0;

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
         
        public string Xvalue = "center";
        public string Yvalue = "center";
        
        public bool Checked { get; set; } = true;

        private int totCats = 0;

        public List<SpareDropdownValues> entityData { get; set; }

        public string titleHeader = "Alert";
        public string contentText = "";

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        private int ddParentID { get; set; }
        private string ailoadttext = "";
        /// <summary>
        /// Set to true once the first render has completed.
        /// </summary>
        public bool CanRender { get; set; } = false;

        /// <summary>
        /// Tick counter for the reveal; openDialog resets it to 0 and it stops at 3.
        /// </summary>
        int countmessages = 0;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread rather than the renderer's,
        /// which is why its handler marshals state changes through InvokeAsync.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer();

        public async void openDialog(string _titleHeader, string _contentText)
        {
            countmessages = 0;

            // Removing the handler before adding it keeps a single subscription however often the
            // dialog is opened; otherwise each reopen would add a handler and the counter would
            // advance several steps per tick.
            _timer.Interval = 950;
            _timer.Elapsed -= OnTimerElapsed;
            _timer.Elapsed += OnTimerElapsed;
            _timer.AutoReset = true;

            
            markint = 0;


            // An empty title falls back to "Alert" and empty content to an empty string; a null
            // argument is not equal to "" and is stored as it is.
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

            // The timer starts before ShowAsync is awaited, so the first tick comes about 950 ms
            // after this call, not after the dialog finishes fading in.
            _timer.Start();

            // Needs the component to have rendered once, because DialogObjLoad is set by the
            // reference capture; as an async void method its caller cannot await the dialog
            // appearing.
            await DialogObjLoad.ShowAsync();
        }

		/// <summary>
		/// Stores a progress value in markint and requests a re-render through InvokeAsync, so it
		/// can be called from any thread.
		/// </summary>
		public async void setProgVal(int mi)
		{
			markint = mi;

			await InvokeAsync(StateHasChanged);
		}

        /// <summary>
        /// Sets the reveal step; going through InvokeAsync lets the timer thread call it, since
        /// rendering must run on the renderer's dispatcher.
        /// </summary>
        public async void setAdVal(int mi)
        {
            addint = mi;

            await InvokeAsync(StateHasChanged);
        }


        public async void emailLink()
        {
            emailClient(true);
        }

        /// <summary>
        /// Stops the timer first so no further tick re-renders the dialog while it hides; the
        /// parent is not notified.
        /// </summary>
        public async void closeDialog()
        {
            _timer.Stop();
            await DialogObjLoad.HideAsync();
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Handler of the Got It button: stops the reveal timer, reports false to the parent, then
        /// hides the dialog.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            _timer.Stop();
            dialogClosed(false);			
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Stops the timer and reports true to the parent, but does not hide the dialog itself.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            _timer.Stop();
            dialogClosed(true);
        }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Trace after openDialog: tick 1 writes addint 0 and the counter becomes 1; tick 2 writes
        /// 1, so the first line appears about 1.9 s in; tick 3 writes 2; tick 4 writes 3 and stops
        /// the timer, so all three lines show about 3.8 s after opening. The first write of 0 also
        /// clears lines left over from an earlier opening.
        /// </summary>
        private async void OnTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            setAdVal(countmessages);
            

            await InvokeAsync(StateHasChanged);

            // The counter is checked only after it has been written to addint, so the value 3 is
            // rendered before the timer stops.
            if (countmessages == 3)
            {
                _timer.Stop();
            }
            else
            {
                countmessages++;
            }
        }

        /// <summary>
        /// The reference and CanRender are set only on the first render, so later re-renders from
        /// the timer do not create new references that would need disposing.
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
        /// Releases only the interop reference; the timer is left as it is.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Sequence numbers are fixed constants that Blazor uses to diff renders, so each must stay
        /// unique and unchanged for its source position; new nodes need numbers not already used
        /// here or in the two helper builders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmCCCDDes");
            builder.AddMarkupContent(2, "\n    ");
            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "ZIndex", 1200d);
            // Starts hidden; only ShowAsync in openDialog makes it visible.
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "Height", "98%");
            builder.AddAttribute(7, "Width", "410px");
            builder.AddAttribute(8, "IsModal", true);
            builder.AddAttribute(9, "ChildContent", new RenderFragment(BuildDialogBody));
            // The capture assigns DialogObjLoad after the dialog is built; openDialog, closeDialog
            // and CloseAlert all depend on it.
            builder.AddComponentReferenceCapture(50, dialog => DialogObjLoad = (SfDialog)dialog);
            builder.CloseComponent();
            builder.AddMarkupContent(51, "\n");
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n\n");
            // Global style block; its fade-in class gives each revealed check line a one-second
            // opacity animation from 0 to 1.
            builder.AddMarkupContent(53, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n\n\n    .fade-in {\n  animation: fadeIn ease 1s;\n  -webkit-animation: fadeIn ease 1s;\n  -moz-animation: fadeIn ease 1s;\n  -o-animation: fadeIn ease 1s;\n  -ms-animation: fadeIn ease 1s;\n}\n\n@keyframes fadeIn {\n  0% {\n    opacity:0;\n  }\n  100% {\n    opacity:1;\n  }\n}\n\n@-moz-keyframes fadeIn {\n  0% {\n    opacity:0;\n  }\n  100% {\n    opacity:1;\n  }\n}\n\n@-webkit-keyframes fadeIn {\n  0% {\n    opacity:0;\n  }\n  100% {\n    opacity:1;\n  }\n}\n\n@-o-keyframes fadeIn {\n  0% {\n    opacity:0;\n  }\n  100% {\n    opacity:1;\n  }\n}\n\n@-ms-keyframes fadeIn {\n  0% {\n    opacity:0;\n  }\n  100% {\n    opacity:1;\n}\n\n</style>");
        }

        /// <summary>
        /// Builds the dialog's child content: a 1000 ms fade animation, a blank header, the body
        /// from BuildDialogContent, and a fixed position at the top centre.
        /// </summary>
        private void BuildDialogBody(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(10, "\n        ");
            builder.OpenComponent<DialogAnimationSettings>(11);
            builder.AddAttribute(12, "Effect", DialogEffect.Fade);
            builder.AddAttribute(13, "Duration", 1000d);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n        ");
            builder.OpenComponent<DialogTemplates>(15);
            // A single space is passed as the header content.
            builder.AddAttribute(16, "Header", new RenderFragment(header => header.AddContent(17, " ")));
            builder.AddAttribute(18, "Content", new RenderFragment(BuildDialogContent));
            builder.CloseComponent();
            builder.AddMarkupContent(45, "\n        ");
            builder.OpenComponent<DialogPositionData>(46);
            builder.AddAttribute(47, "X", "center");
            builder.AddAttribute(48, "Y", "top");
            builder.CloseComponent();
            builder.AddMarkupContent(49, "\n    ");
        }

        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(19, "\n                ");
            builder.OpenElement(20, "div");
            builder.AddMarkupContent(21, "\n\n                        \n\n                    ");
            builder.AddMarkupContent(22, "<div class=\"row mt-2 mb-2 ml-1 mr-1\">\n                        <i class=\"fas fa-solid fa-laptop\" style=\"font-weight: 400;text-align: center;    font-size: 60px; color: white;    margin-left: 142px;\"></i>\n                    </div>\n\n                    ");
            builder.AddMarkupContent(23, "<div class=\"row mt-2 mb-2 ml-1 mr-1\">\n\n\n                        <div style=\"text-align: center;    width: 100%;\" class=\"mb-2 \"><h5>Try on a bigger screen</h5></div>\n\n                        <div style=\"text-align: center;    width: 100%;color: aliceblue;\" class=\"mb-2 \"><h5>From PC or Mac go to</h5></div>\n\n                        <div style=\"text-align: center;    width: 100%;color: aliceblue;\" class=\"mb-2 \"><h5>www.estimateplanner.example</h5></div>\n                        \n                                    </div>\n                    \n                                \n\n");

            // The conditions are cumulative: each higher addint value keeps the earlier lines and
            // adds one more, so addint 2 renders the first two blocks.
            if (addint == 1 || addint == 2 || addint == 3)
            {
                builder.AddContent(24, "                    ");
                builder.AddMarkupContent(25, "<div class=\"row mt-2 mb-2 ml-1 mr-1\">\n                            <div class=\"col fade-in\" style=\"width:30px\">\n                                <i class=\"fas fa-solid fa-check\" style=\"font-weight: 400;text-align: center; font-size: 20px;  color: green;    margin-top: 5px; \"></i>\n                            </div>\n\n                            <div style=\"width: 310px;\">\n                            <div class=\"fade-in\" style=\"text-align: left; border-radius:10px\">\n                                    <div style=\"text-align: left;    width: 100%;\" class=\"mb-2 \"><h6>Explore our signature estimate view  and all other top rated features</h6></div>\n                                </div>\n                        </div>\n\n                    </div>\n");
            }

            if (addint == 2 || addint == 3)
            {
                builder.AddContent(26, "                        ");
                builder.AddMarkupContent(27, "<div class=\"row mt-2 mb-2 ml-1 mr-1\">\n\n\n                            <div class=\"col fade-in\" style=\"width:30px\">\n                                <i class=\"fas fa-solid fa-check\" style=\"font-weight: 400;text-align: center; font-size: 20px;  color: green;    margin-top: 5px; \"></i>\n                            </div>\n\n                            <div style=\"width: 310px;\">\n\n                                <div class=\"fade-in\" style=\"text-align: left; border-radius:10px\">\n                                    <div style=\"text-align: left;    width: 100%;\" class=\"mb-2 \"><h6>Customize settings, quote and proposals and make ObnoRa your own</h6></div>\n                                </div>\n\n                            </div>\n\n                        </div>\n");
            }

            if (addint == 3)
            {
                builder.AddContent(28, "                        ");
                builder.AddMarkupContent(29, "<div class=\"row mt-2 mb-2 ml-1 mr-1\">\n\n\n                            <div class=\"col fade-in\" style=\"width:30px\">\n                                <i class=\"fas fa-solid fa-check\" style=\"font-weight: 400;text-align: center; font-size: 20px;  color: green;     margin-top: 5px;}  \"></i>\n                            </div>\n\n                            <div style=\"width: 310px;\">\n\n                                <div class=\"fade-in\" style=\"text-align: left; border-radius:10px\">\n                                    <div style=\"text-align: left;    width: 100%;\" class=\"mb-2 \"><h6>Explore our signature estimate view  and all other top rated features</h6></div>\n                                </div>\n\n                            </div>\n\n                        </div>\n");
            }

            builder.AddMarkupContent(30, "\n                    ");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row mt-2 mb-2 ml-1 mr-1");
            builder.AddMarkupContent(33, "\n\n                        ");
            builder.OpenComponent<SfButton>(34);
            // The callback is created with this component as receiver, so the component re-renders
            // after CloseAlert runs.
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
            builder.AddAttribute(36, "style", "width: 100%;");
            // Suppresses the browser's default action for key presses on the button.
            builder.AddEventPreventDefaultAttribute(37, "onkeypress", true);
            builder.AddAttribute(38, "type", "button");
            builder.AddAttribute(39, "CssClass", "e-outline e-flat ml-1 mb-2");
            builder.AddAttribute(40, "ChildContent", new RenderFragment(label => label.AddContent(41, "Got It")));
            builder.CloseComponent();
            builder.AddMarkupContent(42, "\n                    ");
            builder.CloseElement();
            builder.AddMarkupContent(43, "\n\n\n                ");
            builder.CloseElement();
            builder.AddMarkupContent(44, "\n            ");
        }

        /// <summary>
        /// Clears the collections, closes and disposes the timer so that no tick fires against a
        /// removed component, and disposes the interop reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
                GridData.Clear();

            if (entityData != null)
                entityData.Clear();

            toolBarForSpare.Clear();

            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();
            }

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Performs the same cleanup steps as DisposeAsync, in the same order.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
                GridData.Clear();

            if (entityData != null)
                entityData.Clear();

            toolBarForSpare.Clear();

            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();
            }

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
