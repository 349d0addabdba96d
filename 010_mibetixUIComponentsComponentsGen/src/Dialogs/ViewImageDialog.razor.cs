/*
 * Shows image bytes in a modal Syncfusion dialog whose markup is built by hand in BuildRenderTree.
 * A caller passes bytes to openDialog, which has LoadImage turn them into a base64 data URI in
 * LogoImage and then shows the dialog through DialogObj. DialogObj is only set by the reference
 * capture during rendering, so openDialog needs the component to have rendered first. The Close
 * button hides the dialog and then reports true through dialogClosed. A DotNetObjectReference made
 * on first render is released by Dispose, DisposeAsync or DisposeOld, and the static ResizeImage
 * re-encodes image bytes as JPEG on its own.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Processing;
using static System.Convert;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
  

    [Route("/GenericDialogs/ViewImageDialog")]
    public class ViewImageDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once, in OnAfterRenderAsync on the first render, and disposed by each of the
        /// three dispose methods.
        /// </summary>
        private DotNetObjectReference<ViewImageDialog> ObjectReference;
        /// <summary>
        /// Assigned by AddComponentReferenceCapture when the SfDialog renders, and stays null until
        /// then.
        /// </summary>
        private SfDialog DialogObj;

        #region Parameters
        /// <summary>
        /// Invoked with true from OnOKClick, only after the dialog has finished hiding.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        #endregion



        #region Dependencies

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Awaits LoadImage before ShowAsync so that LogoImage is set and a re-render is queued
        /// before the dialog opens; as async void, its caller cannot await it or catch its
        /// exceptions.
        /// </summary>
        public async void openDialog(byte[] _str)
        {
            await LoadImage(_str);
            await DialogObj.ShowAsync();
           
        }
        #endregion


        


        public DialogButton OkBtn = new DialogButton()
        {
            Content = "Close",
            IsPrimary = true
        };

        public DialogButton CancelBtn = new DialogButton()
        {
            Content = "No"
        };
       

        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Bound to the img src at render time; it stays empty until LoadImage gets non-null bytes,
        /// and null bytes leave the previous image in place.
        /// </summary>
        public string LogoImage = "";

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Only a format reported as "PNG" gets the image/png MIME type, and every other format is
        /// labelled image/jpg; for example, three bytes encode to four base64 characters after the
        /// prefix. It returns true in every case.
        /// </summary>
        public async Task<bool> LoadImage(byte[] str)
        {
            using (var _MemoryStream = new MemoryStream())
            {
                if (str != null)
                {
                 
                    var imageType = detectImageType.GetImageFormat(str);
                    if (imageType.ToString() == "PNG")
                        LogoImage = "data:image/png;base64," + Convert.ToBase64String(str);
                    else
                        LogoImage = "data:image/jpg;base64," + Convert.ToBase64String(str);
                }
          
                // Runs even for null input, so the dialog re-renders with whatever LogoImage
                // already holds.
                StateHasChanged();
            }
            return true;
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
        
            this.StateHasChanged();
        }



        /// <summary>
        /// Resizes and crops to the image's own width and height, so the output keeps the input
        /// size: an 800×600 image is resized to 800×600 and cropped at (0,0,800,600), then saved as
        /// JPEG at quality 90. The caller owns the returned stream, whose position is left after
        /// the written data.
        /// </summary>
        public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
        {

            var imgStream = new MemoryStream();
            using SixLabors.ImageSharp.Image image = SixLabors.ImageSharp.Image.Load(imgArray, out IImageFormat format);

            var opts = new ResizeOptions();
            var maxWidth = image.Width;
            var maxHeight = image.Height;

            image.Mutate(i => i.Resize(ToInt32(maxWidth), ToInt32(maxHeight)).Crop(new Rectangle(0, 0, ToInt32(maxWidth), ToInt32(maxHeight))));
           
            

            var encoder = new JpegEncoder { Quality = 90 };
            image.SaveAsJpeg(imgStream, encoder);
            return imgStream;
        }
        /// <summary>
        /// Awaiting HideAsync first means dialogClosed fires only after the dialog is hidden.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
           
            dialogClosed?.Invoke(true);
        }

        /// <summary>
        /// Hides without awaiting and without raising dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
      
        }
    
        protected override async Task OnInitializedAsync()
        {
       

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            // The reference is created only on the first render, so later renders do not replace
            // it.
            if (firstRender)
            {
               
                ObjectReference = DotNetObjectReference.Create(this);
         

            }
        }

        /// <summary>
        /// Does the same release as Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// The sequence numbers are fixed constants that Blazor uses to match elements between
        /// renders. The dialog starts hidden, is modal and is attached to the wrapping div through
        /// its id.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetViewImageDialog");

            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Target", "#targetViewImageDialog");
            builder.AddAttribute(4, "Width", "450px");
            builder.AddAttribute(5, "ZIndex", 1100d);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            // Holds the header and image content, a single Close button and a centred position.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(10);
                dialogBuilder.AddAttribute(11, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(12, "<div style=\"text-align: left;font-weight:350;\">View Image</div>");
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(14, "div");
                    contentBuilder.AddAttribute(15, "class", "mt-4");
                    contentBuilder.OpenElement(16, "img");
                    // Read on every render, so the image changes whenever LoadImage updates
                    // LogoImage and re-renders.
                    contentBuilder.AddAttribute(17, "src", LogoImage);
                    contentBuilder.AddAttribute(18, "style", "height:100%; width:300px");
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(19);
                dialogBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(21);
                    buttonsBuilder.AddAttribute(22, "Content", "Close");
                    buttonsBuilder.AddAttribute(23, "IsPrimary", true);
                    // Created with this as the receiver, so the component re-renders after the
                    // click is handled.
                    buttonsBuilder.AddAttribute(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(25);
                dialogBuilder.AddAttribute(26, "X", "center");
                dialogBuilder.AddAttribute(27, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // This capture is the only place DialogObj gets a value, and openDialog, OnOKClick and
            // OnCancelClick depend on it.
            builder.AddComponentReferenceCapture(28, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // Emitted after the wrapper div. The rules are global, and they include height and
            // overflow settings for html and body.
            builder.AddMarkupContent(29, @"<style>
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

    .DialogClassVIM {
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
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }
    td {
        padding: 4px;
    }
</style>");
        }


        /// <summary>
        /// Releases the same reference as Dispose, so whichever one the framework calls frees it.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();



           
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

    }
}
