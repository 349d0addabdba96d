/*
 * Shows a modal progress dialog: the header holds a title and a spinning icon, and the body holds
 * a progress bar driven by the pointerValue parameter. The render tree is built by hand, and
 * BuildRenderTree stores the rendered SfDialog in DialogObjLoad. openDialog and closeDialog show
 * and hide the dialog through that reference, so they only work after the first render. openDialog
 * also stores the title, text and record count before showing. CloseUpload only reports closure
 * through the dialogClosed callback. Both dispose methods clear the lists and release the .NET
 * object reference created after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.ProgressBar;
using mibetix.Global;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Besides being placed inside other components, the component can also be opened directly at
    /// this path.
    /// </summary>
    [Route("/GenericDialogs/SubchangeDialog")]
    public class SubchangeDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        public List<string> toolBarForSpare = new List<string>();

        private DotNetObjectReference<SubchangeDialog>? ObjectReference;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree once the SfDialog instance exists, and
        /// null before the first render, so openDialog and closeDialog must not run earlier.
        /// </summary>
        private SfDialog DialogObjLoad;
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";

        /// <summary>
        /// Initial header text; openDialog overwrites it on every call, using "Data Loading" rather
        /// than this text when given an empty title.
        /// </summary>
        public string titleHeader = "Processing subscription";
        public string contentText = "";

        private SfGrid<SpareDropdownValues> spareDataGrid;

        [Parameter]
        public Action<bool>? dialogClosed { get; set; }

        /// <summary>
        /// Read each time the content fragment renders and passed to the progress bar, whose range
        /// is 0 to 100, so 42.5 draws the bar 42.5 percent full; the bar moves only when this
        /// component re-renders with a new value.
        /// </summary>
        [Parameter]
        public double pointerValue { get; set; }

        public int numOfRecords;

        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        #region show hide

        public bool Checked { get; set; } = true;
        #endregion

        #region helper



        /// <summary>
        /// Takes the first and second space-separated words of the value's text as the X and Y
        /// position, then requests a re-render.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        #endregion

        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        /// <summary>
        /// Stores the texts and the record count, awaits ShowAsync and returns true. Empty strings
        /// fall back to defaults: openDialog("", "", 3) gives the header "Data Loading" and empty
        /// content. A null title passes the != "" test and is stored as null.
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
            await DialogObjLoad.ShowAsync();


            return true;
        }

        /// <summary>
        /// Returns void, so callers cannot await the hide or catch its exceptions.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Only reports closure to the parent through dialogClosed; it does not hide the dialog,
        /// which is left to closeDialog.
        /// </summary>
        public async void CloseUpload(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            dialogClosed(true);


        }

        #region Main

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// ObjectReference is created once, after the first render, so the dispose methods find it
        /// null if the component is removed before rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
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
        #endregion

        #region Layout

        /// <summary>
        /// Emitted as raw markup after the dialog; a style element applies to the whole document,
        /// so the html and body rules here affect the entire page while this component is present.
        /// </summary>
        private const string DialogStyles = @"<style>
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

        /// <summary>
        /// Sequence numbers are literals that rise through the method, and Blazor's diffing uses
        /// them to match frames between renders; keep them unique and in order when adding frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetSubDataLoad");

            builder.OpenComponent<SfDialog>(2);
            // Starts hidden until ShowAsync. Its z-index of 100001 is one above the TakeOffHelp
            // dialogs, so it stacks over them when both are open.
            builder.AddAttribute(3, "ZIndex", 100001d);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(10, "div");
                    headerBuilder.AddAttribute(11, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(12, titleHeader);
                    // The spin classes keep the icon turning beside the title for as long as the
                    // dialog is open.
                    headerBuilder.AddMarkupContent(13, " <i class=\"fas fa-spin fa-spinner\"></i>");
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(14, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(15, "div");
                    contentBuilder.OpenComponent<SfProgressBar>(16);
                    contentBuilder.AddAttribute(17, "ShowProgressValue", true);
                    contentBuilder.AddAttribute(18, "Value", pointerValue);
                    contentBuilder.AddAttribute(19, "Minimum", 0d);
                    contentBuilder.AddAttribute(20, "Maximum", 100d);
                    contentBuilder.AddAttribute(21, "TrackThickness", 20d);
                    contentBuilder.AddAttribute(22, "ProgressThickness", 20d);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                // Position is given as literals: horizontally centred and at the top.
                dialogBuilder.OpenComponent<DialogPositionData>(23);
                dialogBuilder.AddAttribute(24, "X", "center");
                dialogBuilder.AddAttribute(25, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // Stores the created SfDialog in DialogObjLoad for openDialog and closeDialog.
            builder.AddComponentReferenceCapture(26, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(27, DialogStyles);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// GridData and entityData are cleared only when set, because nothing in this class assigns
        /// them. toolBarForSpare is created with its field, so it needs no check.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if(GridData !=null)
            {
                GridData.Clear();
            }
            if(entityData != null)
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
        /// Runs the same cleanup as DisposeAsync, so the outcome is the same whichever interface
        /// the caller disposes through.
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



        #endregion
    }
}
