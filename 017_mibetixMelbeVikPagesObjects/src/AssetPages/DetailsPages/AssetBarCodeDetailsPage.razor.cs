using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using QRCoder;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    /// <summary>
    /// Shows the asset openDialog was given with a QR code of its AssetID, for labels that scan back to the asset.
    /// Closing tells dialogClosed.
    /// </summary>
    public partial class AssetBarCodeDetailsPage : ComponentBase
    {
        private SfDialog DialogObj;

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        public Assets PageData { get; set; }
        public string QRCodeImage { get; set; }

        public async void openDialog(Assets ro)
        {
            PageData = ro;
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(ro.AssetID.ToString(), QRCodeGenerator.ECCLevel.Q))
            {
                QRCodeImage = "data:image/png;base64," + Convert.ToBase64String(new PngByteQRCode(data).GetGraphic(10));
            }
            StateHasChanged();
            await DialogObj.ShowAsync();
        }

        private void diaClose(CloseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
    }
}
