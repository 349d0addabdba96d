/*
 * Renders a modal dialog with a quick-start video, a link to more tutorials and a Close button,
 * building the whole tree by hand in BuildRenderTree. The dialog starts hidden, and its instance
 * reaches DialogObjLoad only through the reference capture in that render, so openDialog,
 * closeDialog and CloseAlert need at least one render to have happened first. CloseAlert tells the
 * parent through dialogClosed and then hides the dialog. The first render creates a
 * DotNetObjectReference and sets CanRender. Both disposal paths clear the lists, close the timer
 * and release that reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using static System.Net.WebRequestMethods;
using Syncfusion.Blazor.Navigations;
using Newtonsoft.Json;
using Blazored.LocalStorage;
using Syncfusion.Blazor.InPlaceEditor;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor;
using MatBlazor;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The route lets the component be opened as a page at this path, as well as placed inside
    /// another component.
    /// </summary>
    [Route("/GenericDialogs/QuickStart")]
    public class QuickStart : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Parameters

        /// <summary>
        /// Called with true by CloseAlert before the dialog hides. It is invoked through a
        /// null-conditional call, so a parent may leave it unset.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        #endregion

        #region Properties



        public MatTheme theme = new MatTheme()
        {
            Primary = "#03a9f4",
            Secondary = "#4caf50",
            OnSecondary = "#4caf50"
        };
        public MatTheme theme2 = new MatTheme()
        {
            Primary = "#2bd042",
            Secondary = "#2bd042",
            OnSecondary = "#2bd042"
        };


        public List<string> toolBarForSpare = new () { };
        /// <summary>
        /// These buttons are built as plain objects and never enter the render tree. The Close
        /// button in BuildRenderTree is a separate SfButton declared there.
        /// </summary>
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public bool Checked { get; set; } = true;




        /// <summary>
        /// The null-forgiving initializer leaves these lists null until something assigns them,
        /// which is why both disposal methods check for null before clearing.
        /// </summary>
        public List<SpareDropdownValues> entityData { get; set; } = null!;


        public ObservableCollection<SpareDropdownValues> GridData { get; set; } = null!;


        #endregion





        #region Data
        /// <summary>
        /// Defaults for the horizontal and vertical position, rewritten by OnChangeHandler. The
        /// position block in BuildRenderTree passes the literal "center" instead.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";

        public string titleHeader = "Alert";
        public string contentText = "";

        /// <summary>
        /// An empty argument falls back to a default instead of keeping the old value. For example,
        /// openDialog("", "Hi") leaves titleHeader "Alert" and contentText "Hi". A null argument
        /// does not equal "" and is stored as given.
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

            // DialogObjLoad is null until the first render's reference capture has run.
            await this.DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed, unlike CloseAlert.
        /// </summary>
        public async void closeDialog()
        {
            await this.DialogObjLoad.HideAsync();
        }



        /// <summary>
        /// Counts held as text, each starting at "0".
        /// </summary>
        public string? partsNo { get; set; } = "0";
        public string? tasksNo { get; set; } = "0";
        public string? toolsNo { get; set; } = "0";



        /// <summary>
        /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<QuickStart>? ObjectReference;
        private SfGrid<SpareDropdownValues>? spareDataGrid;
        /// <summary>
        /// Built when the component is constructed; both disposal methods close and dispose it.
        /// </summary>
        System.Timers.Timer _timer = new();









        /// <summary>
        /// Filled by AddComponentReferenceCapture at sequence 29 each time the dialog component is
        /// rendered.
        /// </summary>
        SfDialog? DialogObjLoad;



        /// <summary>
        /// Splits the value's text at spaces, uses the first two pieces as X and Y, then requests a
        /// re-render.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            this.StateHasChanged();
        }




        #endregion

        #region Page Load
        protected async override Task OnInitializedAsync()
        {

        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // firstRender is true only once per component instance, so only a single object
            // reference is ever created here.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                CanRender = true;
            }
        }
        #endregion

        #region  Validation
        public bool CanRender { get; set; }

        public bool waitLoadId = true;
        #endregion

        #region Methods



        /// <summary>
        /// The parent is notified first and the dialog is hidden afterwards. The Close button's
        /// onclick handler at sequence 22 points here.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
              dialogClosed?.Invoke(true);
            await this.DialogObjLoad.HideAsync();
        }
        #endregion

        #region Layout
        /// <summary>
        /// The sequence numbers are fixed literals so Blazor's diffing can match nodes between
        /// renders. They must stay constant and unique within each builder, which also holds inside
        /// the nested fragments.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Phones get 90% of the viewport width and other platforms 70%. OperatingSystem
            // reports the platform the .NET runtime is executing on.
            var dialogWidth = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "90vw" : "70vw";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetAlert");

            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 100000d);
            // Starts hidden, so nothing shows until ShowAsync is called on the captured instance.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "ShowCloseIcon", false);
            builder.AddAttribute(6, "Width", dialogWidth);
            builder.AddAttribute(7, "IsModal", true);
            // The child content holds two parts: the header and content templates, and the
            // position data.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(9);
                dialogBuilder.AddAttribute(10, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(11, " ");
                    headerBuilder.AddMarkupContent(12, "<div style=\"font-size:large;font-weight:350;\">QuickStart Tutorial</div> ");
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(14, "div");

                    // The video autoplays with controls shown, loading from a path relative to the
                    // current page.
                    contentBuilder.AddMarkupContent(15,
                        "<div><center>" +
                        "<video style=\"width:100%;border: black;border-style: solid;\" class=\"mt-2 mb-2\" autoplay controls id=\"background\">" +
                        "<source src=\"../images/EstCreate/QuickStart.mp4\" type=\"video/mp4\">" +
                        "</video>" +
                        "</center></div>");

                    // The link opens in a new tab, and rel='noopener' keeps the new page from
                    // reaching back to this window.
                    contentBuilder.AddMarkupContent(16,
                        "<div class=\"row ml-2\">" +
                        "<a style=\" color: #FFFFFF; text-decoration: none;\" href='https://www.tutorials-portal.example/utilities/tutorials' target='_blank' rel='noopener'>VIEW MORE TUTORIALS</a>" +
                        "</div>");

                    contentBuilder.OpenElement(17, "div");
                    contentBuilder.AddAttribute(18, "class", "row ml-2");

                    contentBuilder.OpenElement(19, "div");
                    contentBuilder.AddAttribute(20, "class", " mt-3");

                    contentBuilder.OpenComponent<SfButton>(21);
                    // Passing this as the receiver means the component re-renders after CloseAlert
                    // runs.
                    contentBuilder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(23, "CssClass", "e-success mb-2");
                    contentBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(25, "Close");
                    }));
                    contentBuilder.CloseComponent();

                    // Closes, in reverse order of opening, the mt-3 div, the row div and the outer
                    // content div.
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                // Centres the dialog on both axes.
                dialogBuilder.OpenComponent<DialogPositionData>(26);
                dialogBuilder.AddAttribute(27, "X", "center");
                dialogBuilder.AddAttribute(28, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Blazor requires the reference capture to come after all of the component's
            // attributes and before CloseComponent.
            builder.AddComponentReferenceCapture(29, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // The style block is written as a sibling after the wrapper div and is emitted again
            // on every render.
            builder.AddMarkupContent(30, DialogStyles);
        }

        /// <summary>
        /// Global CSS for the dialog. It hides page overflow on html and body, and defines a 1500
        /// ms glowing pulse with vendor-prefixed keyframes that widens the shadow from 3px to 40px
        /// at 50%. #container is declared twice at equal specificity, so the later height of 365px
        /// overrides the earlier 100%.
        /// </summary>
        private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    .highlight {
        -webkit-animation: glowing 1500ms infinite;
        -moz-animation: glowing 1500ms infinite;
        -o-animation: glowing 1500ms infinite;
        animation: glowing 1500ms infinite;
    }

    @-webkit-keyframes glowing {
        0% {
            background-color: #dbf5db;
            -webkit-box-shadow: 0 0 3px #dbf5db;
        }

        50% {
            background-color: #dbf5db;
            -webkit-box-shadow: 0 0 40px #9ce99c;
        }

        100% {
            background-color: #dbf5db;
            -webkit-box-shadow: 0 0 3px #dbf5db;
        }
    }

    @-moz-keyframes glowing {
        0% {
            background-color: #dbf5db;
            -moz-box-shadow: 0 0 3px #dbf5db;
        }

        50% {
            background-color: #dbf5db;
            -moz-box-shadow: 0 0 40px #9ce99c;
        }

        100% {
            background-color: #dbf5db;
            -moz-box-shadow: 0 0 3px #dbf5db;
        }
    }

    @-o-keyframes glowing {
        0% {
            background-color: #dbf5db;
            box-shadow: 0 0 3px #dbf5db;
        }

        50% {
            background-color: #dbf5db;
            box-shadow: 0 0 40px #9ce99c;
        }

        100% {
            background-color: #dbf5db;
            box-shadow: 0 0 3px #dbf5db;
        }
    }

    @keyframes glowing {
        0% {
            background-color: #dbf5db;
            box-shadow: 0 0 3px #dbf5db;
        }

        50% {
            background-color: #dbf5db;
            box-shadow: 0 0 40px #9ce99c;
        }

        100% {
            background-color: #dbf5db;
            box-shadow: 0 0 3px #dbf5db;
        }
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
</style>";
        #endregion



        #region DisposeDotNet
        /// <summary>
        /// Releases only the object reference and leaves the lists and timer untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion


        /// <summary>
        /// Performs the same steps as Dispose below.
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

            // toolBarForSpare is initialized where it is declared, so it needs no null check.
            toolBarForSpare.Clear();

            if (_timer != null)
            {
                // The timer is stopped with Close before its resources are released with Dispose.
                _timer.Close();
                _timer.Dispose();
            }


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

            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        #region Models


        private int ddParentID { get; set; }
        public bool multipleTrades { get; set; } = false;

        #endregion

    }

    /// <summary>
    /// Holds an ID and its text. ID is a string here and in DayL, while every other pair class
    /// below uses an int.
    /// </summary>
    public class PriorityL
    {
        public string? ID { get; set; }
        public string? Text { get; set; }
    }
    /// <summary>
    /// Holds an integer ID and its display text, the same shape as the int-keyed classes that
    /// follow.
    /// </summary>
    public class PeriodTypeL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class TypeL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class DaysL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class MonthlyOnDayNameL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }
    public class YearlyOnMonthNameL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class YearlyOnMonthNameEveryL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class YearlyOnDayNameL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }
    public class MonthlyOnWeekL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }
    public class YearlyOnWeekL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }
    public class YearlyDateL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }
    public class MonthDayL
    {
        public int ID { get; set; }
        public string? Text { get; set; }
    }

    public class DayL
    {
        public string? ID { get; set; }
        public string? Text { get; set; }
    }
}
