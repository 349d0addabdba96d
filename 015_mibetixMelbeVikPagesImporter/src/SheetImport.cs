/*
 * Reads the first worksheet of an uploaded Excel file into a list of row objects and passes that
 * list on for review. A derived page supplies ItemsName and may override Scs, and everything else,
 * including the render tree, lives here. Control runs through openDialog to show the modal,
 * OnInputChange to record the file, UploadFile to parse it when Import is pressed, and diagClosed
 * when the review dialog reports back. Outputs is the one shared log: UploadFile clears and writes
 * it, diagClosed appends to it, and the read-only box shows it on each render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.XlsIO;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// The dialog behind the Importer page's contact, customer, site, supplier and asset imports. The
/// chosen Excel sheet's first row names the columns (the TRow property names); every row below it
/// becomes one TRow, which ImporterDialog shows for review and then sends to the server.
/// </summary>
public abstract class SheetImport<TRow> : ComponentBase
{
    /// <summary>
    /// What is imported, e.g. "Contacts"; used in the dialog's headings.
    /// </summary>
    protected abstract string ItemsName { get; }

    /// <summary>
    /// The scs value ImporterDialog gets for customer rows: 0 customers, 1 sites, 2 suppliers;
    /// null for other rows.
    /// </summary>
    protected virtual int? Scs => null;

    /// <summary>
    /// Size limit in bytes for the upload stream: 50 × 1024 × 1024 = 52,428,800. OpenReadStream
    /// enforces it, so a larger file fails during the read rather than being cut short.
    /// </summary>
    private const long maxFileSize = 50 * 1024 * 1024;

    /// <summary>
    /// Both references are filled by the captures in BuildRenderTree, so they are null until the
    /// component has rendered once.
    /// </summary>
    private SfDialog DialogObj;
    private ImporterDialog<List<TRow>> ImporterDialogs;
    /// <summary>
    /// Set by OnInputChange and never cleared. While it is null the Import button renders disabled,
    /// so UploadFile cannot run without a file.
    /// </summary>
    private IBrowserFile selectedFile;
    private string Outputs { get; set; } = "";

    /// <summary>
    /// Public entry point for the host page. Because it is async void, it returns before the dialog
    /// has finished opening.
    /// </summary>
    public async void openDialog()
    {
        await DialogObj.ShowAsync();
    }

    private void OnInputChange(InputFileChangeEventArgs e)
    {
        selectedFile = e.File;
    }

    private async Task UploadFile(MouseEventArgs args)
    {
        // Cleared on every attempt, so the log shows only this upload's messages plus any reply
        // the server sends for it.
        Outputs = "";
        // The ".xlsx" check comes first, as in the stock importers.
        ExcelVersion version;
        if (selectedFile.Name.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
        {
            // The extension only picks DefaultVersion, and the workbook is still opened with
            // ExcelOpenType.Automatic. The test ignores case, so "Stock.XLSX" takes this branch.
            version = ExcelVersion.Excel2016;
        }
        else if (selectedFile.Name.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
        {
            version = ExcelVersion.Excel97to2003;
        }
        else
        {
            // Any other name, such as "Stock.csv", ends the upload here with one log line, and
            // nothing is read.
            Outputs = selectedFile.Name + " is not an Excel file (.xlsx or .xls)." + Environment.NewLine;
            return;
        }
        List<TRow> rows;
        using (MemoryStream MS = new MemoryStream())
        {
            await using (Stream upload = selectedFile.OpenReadStream(maxFileSize))
            {
                await upload.CopyToAsync(MS);
            }
            // CopyToAsync leaves the position at the end. Without this reset, Open would start
            // reading past the last byte.
            MS.Position = 0;
            // A fresh engine is created for each upload, with the version chosen above as its
            // default. Only the first worksheet is read.
            IApplication application = new ExcelEngine().Excel;
            application.DefaultVersion = version;
            IWorkbook workbook = application.Workbooks.Open(MS, ExcelOpenType.Automatic);
            IWorksheet worksheet = workbook.Worksheets[0];
            // The range runs from cell (1,1) to the last used cell, and row 1 is the header that
            // maps columns to TRow properties. For example, a used range that ends at row 11,
            // column 5 yields 10 objects.
            rows = worksheet.ExportData<TRow>(1, 1, worksheet.UsedRange.LastRow, worksheet.UsedRange.LastColumn);
        }
        // A sheet holding only the header row gives an empty list, which is logged instead of
        // opening the review dialog.
        if (rows.Count == 0)
        {
            Outputs = "No rows were found below the column names in " + selectedFile.Name + "." + Environment.NewLine;
            return;
        }
        // Scs goes through as given, so row types that don't override it pass null.
        ImporterDialogs.openDialog(rows, Scs);
    }

    /// <summary>
    /// ImporterDialog hands back the server's reply once the rows are sent.
    /// </summary>
    private void diagClosed(string args)
    {
        // The reply is appended rather than assigned, so messages written earlier stay in the log.
        Outputs += args;
        // InvokeAsync runs the re-render on the component's dispatcher, whichever context the
        // callback came from.
        InvokeAsync(StateHasChanged);
    }

    private async Task OnCancelClick()
    {
        await DialogObj.HideAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The review dialog is rendered outside the SfDialog, so it exists and is captured even
        // while the import dialog is hidden. Sequence numbers restart inside each fragment because
        // each fragment gets its own builder.
        builder.OpenComponent<ImporterDialog<List<TRow>>>(0);
        builder.AddComponentParameter(1, "dialogClosed", new Action<string>(diagClosed));
        builder.AddComponentReferenceCapture(2, component => ImporterDialogs = (ImporterDialog<List<TRow>>)component);
        builder.CloseComponent();

        builder.OpenComponent<SfDialog>(3);
        // Visible is fixed at false. Showing and hiding go through ShowAsync and HideAsync on the
        // captured reference instead.
        builder.AddComponentParameter(4, "Visible", false);
        builder.AddComponentParameter(5, "IsModal", true);
        builder.AddComponentParameter(6, "ShowCloseIcon", true);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogContent =>
        {
            dialogContent.OpenComponent<DialogTemplates>(8);
            dialogContent.AddAttribute(9, "Header", (RenderFragment)(header =>
            {
                header.AddContent(10, "Import " + ItemsName);
            }));
            dialogContent.AddAttribute(11, "Content", (RenderFragment)BuildDialogContent);
            dialogContent.CloseComponent();

            dialogContent.OpenComponent<DialogButtons>(12);
            dialogContent.AddAttribute(13, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<DialogButton>(14);
                buttons.AddComponentParameter(15, "Content", "Close");
                buttons.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                buttons.CloseComponent();
            }));
            dialogContent.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(17, component => DialogObj = (SfDialog)component);
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder content)
    {
        content.OpenElement(0, "h3");
        content.AddContent(1, "Import " + ItemsName + " from an Excel file");
        content.CloseElement();
        content.AddMarkupContent(2, "<p>The first row of the sheet holds the column names.</p>\n");

        content.OpenComponent<InputFile>(3);
        content.AddComponentParameter(4, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputChange));
        content.AddAttribute(5, "accept", ".xlsx,.xls");
        content.CloseComponent();

        content.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(6);
        content.AddComponentParameter(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
        // This is recomputed on each render, so the button turns on in the render that follows
        // OnInputChange.
        content.AddComponentParameter(8, "Disabled", selectedFile == null);
        content.AddComponentParameter(9, "CssClass", "e-success");
        content.AddAttribute(10, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(11, "Import");
        }));
        content.CloseComponent();

        content.AddMarkupContent(12, "<h4>Please see import log below</h4>\n");
        content.OpenComponent<SfTextBox>(13);
        content.AddComponentParameter(14, "Readonly", true);
        content.AddComponentParameter(15, "Multiline", true);
        content.AddComponentParameter(16, "Value", Outputs);
        content.CloseComponent();
    }
}
