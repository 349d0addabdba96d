using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Shows a PDF inside the page. The data is the document as base64 text, or already a data URL.
    /// </summary>
    public partial class PDFComponent : ComponentBase
    {
        [Parameter]
        public string dataPass { get; set; }

        private string pdfSource;

        protected override void OnParametersSet()
        {
            if (!string.IsNullOrEmpty(dataPass))
                pdfSource = ToSource(dataPass);
        }

        public Task loadData(string data)
        {
            pdfSource = ToSource(data);
            StateHasChanged();
            return Task.CompletedTask;
        }

        private static string ToSource(string data)
        {
            if (string.IsNullOrEmpty(data) || data.StartsWith("data:"))
                return data;
            return "data:application/pdf;base64," + data;
        }
    }
}
