/*
 * A routable Blazor component that hand-builds a modal Syncfusion dialog to show while a long AI
 * estimate-creation process runs. The dialog shows a caller-supplied loading line, fixed
 * explanatory text and one feature image picked by an index. A caller opens it with openDialog,
 * pushes updates with setProgVal and setAdVal (which can run off the render thread), and hides it
 * with closeDialog. All of these rely on the SfDialog instance that BuildRenderTree captures into
 * DialogObjLoad, so the component must have rendered once before any of them is called.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The route makes the component reachable as a page at this path, as well as usable as an
    /// embedded child.
    /// </summary>
    [Route("/GenericDialogs/AIEstCreateDialog")]
    public class AIEstCreateDialog : ComponentBase, IDisposable, IAsyncDisposable
    {


        /// <summary>
        /// Interop handle to this component, created on first render and released by DisposeOld,
        /// Dispose or DisposeAsync.
        /// </summary>
        private DotNetObjectReference<AIEstCreateDialog> ObjectReference;

        protected override async Task OnInitializedAsync()
        {

        }



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            // The handle is created only on the first render, so later re-renders do not replace
            // it with a new one.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                CanRender = true;
            }
        }
        /// <summary>
        /// Releases the interop handle but leaves the field pointing at the released object.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree and null until the first render has
        /// run.
        /// </summary>
        SfDialog DialogObjLoad;


        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public string titleHeader = "Alert";
        public string contentText = "";

       
        /// <summary>
        /// Rendered as the h6 heading above the fixed message and set on each openDialog call.
        /// </summary>
        private string ailoadttext = "";

        /// <summary>
        /// Reset to zero on every open and afterwards changed only through setProgVal.
        /// </summary>
        public int markint { get; set; } = 0;



        /// <summary>
        /// Index into FeatureImages that selects the image shown. For example, 3 shows the Designer
        /// image, while -1 or 10 shows no image.
        /// </summary>
        public int addint { get; set; } = 0;
        int totCats;

        /// <summary>
        /// CloseAlert invokes this with false and CloseCancelAlert invokes it with true.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        

        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// It is async void, so the caller cannot await the dialog becoming visible.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText,int totalCats, string _ailoadttext)
        {

            ailoadttext = _ailoadttext;
            totCats = totalCats;
            markint = 0;

            // Only an exact empty string falls back to "Alert", so a null title is stored as null.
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

            // Needs DialogObjLoad to have been captured by an earlier render.
            await DialogObjLoad.ShowAsync();
           
      
        }

        public async void setProgVal(int mi)
        {
            markint = mi;
            // InvokeAsync moves StateHasChanged onto the renderer's dispatcher, so progress can be
            // pushed from background work.
            await InvokeAsync(StateHasChanged);
        }

        public async void setAdVal(int mi)
        {
            addint = mi;
            // The re-render reads the new addint and swaps the displayed feature image.
            await InvokeAsync(StateHasChanged);
        }

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();

        }
        /// <summary>
        /// Reports false to the parent and then hides the dialog itself. CloseCancelAlert, by
        /// contrast, only reports true and leaves hiding to the caller.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
              dialogClosed.Invoke(false);
           
            await DialogObjLoad.HideAsync();

        }
       
        public async void viewTut(MouseEventArgs args)
        {
            await NavigateToUrlAsync("https://tutorials.example/utilities/tutorials", true);
        }
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS the link always opens in the same window, whatever openInNewTab says.
        /// Elsewhere it opens in a new tab only when openInNewTab is true, and nothing happens when
        /// it is false. Each call creates a new interop wrapper and stores it in JSscreen.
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
        }
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(true);

        }

        /// <summary>
        /// Each entry pairs an image path with its alt text. The ten entries give addint a valid
        /// range of 0 to 9.
        /// </summary>
        private static readonly (string Src, string Alt)[] FeatureImages =
        {
            ("../images/EstCreate/AIChangeOrders.png", "Change Orders"),
            ("../images/EstCreate/AIsignoff.png", "Signoff"),
            ("../images/EstCreate/TakeOffs.png", "TakeOffs"),
            ("../images/EstCreate/designer.png", "Designer"),
            ("../images/EstCreate/AIcosting.png", "Costing"),
            ("../images/EstCreate/AIiamgevid.png", "ImageVid"),
            ("../images/EstCreate/AIversion.png", "Versioning"),
            ("../images/EstCreate/Onsitequote.png", "On Site Quote"),
            ("../images/EstCreate/AIcontract.png", "Contract"),
            ("../images/EstCreate/AIinvoicing.png", "Invoicing")
        };

        /// <summary>
        /// The render tree is built by hand with constant sequence numbers so Blazor's diffing can
        /// match elements across renders. The isMobile flag sets both the width (99vw or 410px) and
        /// the vertical position (top or center).
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmaiestc");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1501d);
            // The dialog starts hidden and only appears through ShowAsync in openDialog.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", isMobile ? "99vw" : "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogAnimationSettings>(10);
                dialog.AddAttribute(11, "Effect", DialogEffect.Fade);
                dialog.AddAttribute(12, "Duration", 1000d);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogTemplates>(13);
                dialog.AddAttribute(14, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(15, " ");
                }));
                dialog.AddAttribute(16, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(20, "div");
                    content.AddMarkupContent(21, "<div class=\"mb-3\" style=\"text-align: center;\"> <img src=\"../images/rockey.gif\"> </div>");

                    content.OpenElement(22, "div");
                    content.AddAttribute(23, "class", "row mt-2 mb-2 ml-1 mr-1");
                    content.OpenElement(24, "div");
                    content.AddAttribute(25, "style", "text-align: center;    width: 100%;");
                    content.AddAttribute(26, "class", "mb-2 ");
                    content.OpenElement(27, "h6");
                    // AddContent writes ailoadttext as encoded text, unlike the surrounding
                    // AddMarkupContent blocks, which are emitted as raw HTML.
                    content.AddContent(28, ailoadttext);
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(29,
                        "<div style=\"text-align: center;    width: 100%;\" class=\"mb-2 \"><h6>AI scans millions of records to create the most accurate draft estimate.</h6></div>" +
                        "<div style=\"text-align: center;    width: 100%;\" class=\"mb-2 \">Minimize the app, and it will continue processing in the background.</div>" +
                        "<div style=\"text-align: center;    width: 100%;    font-weight: 200;\" class=\"mb-2 mt-2\"><h5>Please wait</h5></div>" +
                        "<div style=\"text-align: center;    width: 100%;    font-weight: 200;\" class=\"mb-1\"><h5>May take a minute or two</h5></div>");
                    content.CloseElement();

                    // The bounds check keeps out-of-range indices from throwing and simply omits
                    // the image.
                    if (addint >= 0 && addint < FeatureImages.Length)
                    {
                        var image = FeatureImages[addint];
                        // The fade-in class plays the keyframe animation defined in DialogStyles
                        // each time this markup is rendered.
                        content.AddMarkupContent(30,
                            "<div class=\"fade-in\" style=\"text-align: center; border-radius:10px;display: flex;justify-content: center;\">" +
                            $"<img style=\"border-radius:10px;width:300px;\" src=\"{image.Src}\" alt=\"{image.Alt}\"></div>");
                    }

                    content.CloseElement();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(40);
                dialog.AddAttribute(41, "X", "center");
                // Mobile pins the dialog to the top of the screen, while other platforms center it
                // vertically.
                dialog.AddAttribute(42, "Y", isMobile ? "top" : "center");
                dialog.CloseComponent();
            }));
            // Stores the rendered SfDialog for ShowAsync and HideAsync. The capture must come
            // after all of the component's attributes.
            builder.AddComponentReferenceCapture(8, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is emitted after the wrapper div on every render.
            builder.AddMarkupContent(9, DialogStyles);
        }

        /// <summary>
        /// Shared CSS for the dialog, including the fadeIn keyframes used by the feature image.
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



    .fade-in {
  animation: fadeIn ease 2s;
  -webkit-animation: fadeIn ease 2s;
  -moz-animation: fadeIn ease 2s;
  -o-animation: fadeIn ease 2s;
  -ms-animation: fadeIn ease 2s;
}

.butF
{
    width:100% !important;
}

@keyframes fadeIn {
  0% {
    opacity:0;
  }
  100% {
    opacity:1;
  }
}

@-moz-keyframes fadeIn {
  0% {
    opacity:0;
  }
  100% {
    opacity:1;
  }
}

@-webkit-keyframes fadeIn {
  0% {
    opacity:0;
  }
  100% {
    opacity:1;
  }
}

@-o-keyframes fadeIn {
  0% {
    opacity:0;
  }
  100% {
    opacity:1;
  }
}

@-ms-keyframes fadeIn {
  0% {
    opacity:0;
  }
  100% {
    opacity:1;
}

</style>";

        /// <summary>
        /// Disposes the JS interop wrapper only if a navigation created one, and then releases the
        /// interop handle.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Synchronous disposal releases only the interop handle and does not touch JSscreen.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

    }
}
