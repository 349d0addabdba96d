using Microsoft.AspNetCore.Components;
using mibetix.shared.Helpers;

namespace mibetix.TakeOffs;

/// <summary>
/// One plan page thumbnail in the plans dialogs. It shows the page turned by its angle and dimmed
/// while marked for deletion; the dialogs read angle and hasBeenMod back when they save the pages.
/// </summary>
public partial class PlanImage : ComponentBase
{
    /// <summary>
    /// The page image as Base64 text (or a ready data URI), as the plan thumbnails arrive from the server.
    /// </summary>
    [Parameter]
    public string byteData { get; set; }

    [Parameter]
    public int pageN { get; set; }

    public int angle { get; private set; }

    public bool hasBeenMod { get; private set; }

    public bool isDeleted { get; private set; }

    /// <summary>
    /// Base64 text is labelled PNG when its bytes carry the PNG signature, otherwise JPEG.
    /// </summary>
    private string ImageSource
    {
        get
        {
            if (string.IsNullOrEmpty(byteData) || byteData.StartsWith("data:"))
            {
                return byteData;
            }
            try
            {
                var format = detectImageType.GetImageFormat(Convert.FromBase64String(byteData));
                return (format == detectImageType.ImageFormat.PNG ? "data:image/png;base64," : "data:image/jpeg;base64,") + byteData;
            }
            catch (FormatException)
            {
                return "data:image/jpeg;base64," + byteData;
            }
        }
    }

    public async Task setDeleted(bool deleted)
    {
        isDeleted = deleted;
        await InvokeAsync(StateHasChanged);
    }

    public async Task setAngle(int newAngle)
    {
        angle = newAngle;
        await InvokeAsync(StateHasChanged);
    }

    public async Task setModified(bool modified)
    {
        hasBeenMod = modified;
        await InvokeAsync(StateHasChanged);
    }
}
