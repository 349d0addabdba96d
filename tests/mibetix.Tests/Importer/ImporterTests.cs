/*
 * Drives three import pages under bUnit. Sheet builds an in-memory workbook, and Host registers
 * the file reader plus canned answers for four routes on the PageApi it returns. Each test then
 * either hands the stream to processToExcel directly or goes through a file picker. Results are
 * read from the rendered markup and from the requests the Api recorded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using ClosedXML.Excel;
using mibetix.MelbeVik.Pages.Importer;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Importer
{
    public class ImporterTests
    {
        /// <summary>
        /// A workbook whose first sheet holds the given rows from sheet row headerRow on (the first is the header).
        /// </summary>
        private static MemoryStream Sheet(int headerRow, params string[][] rows)
        {
            using var book = new XLWorkbook();
            var sheet = book.AddWorksheet("Items");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    sheet.Cell(headerRow + r, c + 1).Value = rows[r][c];
            var ms = new MemoryStream();
            book.SaveAs(ms);
            // Rewound so the reader starts at the first byte, not at the end where SaveAs left the
            // position.
            ms.Position = 0;
            return ms;
        }

        private static (PageApi Api, LocalStorageRuntime Js) Host(BunitContext ctx)
        {
            var host = ctx.AddPageServices();
            // Registered for every test. The picked-file test adds its own IFileReaderService
            // later, and the container resolves the last registration.
            ctx.Services.AddFileReaderService();
            host.Api.Routes["/GetLastUpdate"] = _ => null;
            host.Api.Routes["/getInitialPermissions"] = _ => new PermissionsMini();
            host.Api.Routes["/setInitialPermissions"] = _ => true;
            host.Api.Routes["/GetEstItemTypes"] = _ => new List<Orders_Item_Types>();
            return host;
        }

        [Fact]
        public async Task InventoryListWithRepeatedYourIDsIsSentBackForFixing()
        {
            using var ctx = new BunitContext();
            Host(ctx);
            var cut = ctx.Render<InvListsImport>();
            // Both data rows carry YourID A1, so the uniqueness check must reject the sheet.
            var sheet = Sheet(3, new[] { "YourID", "StockName" }, new[] { "A1", "Hammer" }, new[] { "A1", "Nails" });

            // InvokeAsync runs processToExcel on the renderer's dispatcher, so the state it
            // changes is re-rendered before the markup is read.
            await cut.InvokeAsync(() => cut.Instance.processToExcel(sheet, 0, "items.xlsx"));

            cut.WaitForAssertion(() => Assert.Contains("Some of YourID column values are not unique.", cut.Markup));
        }

        /// <summary>The browser's file input: holds one picked file, seen only through a reference to the drawn input.</summary>
        private sealed class PickedFile : IFileReaderService, IFileReaderRef, IFileReference
        {
            /// <summary>
            /// Set only on references made from an element with a non-empty Id, so a reference
            /// taken before the input is drawn lists no files.
            /// </summary>
            private bool drawn;
            public IFileReaderRef CreateReference(Microsoft.AspNetCore.Components.ElementReference element) => new PickedFile { drawn = !string.IsNullOrEmpty(element.Id) };
            public Task RegisterDropEventsAsync(bool additive = false, bool preventDropOnDocument = true) => Task.CompletedTask;
            public Task UnregisterDropEventsAsync() => Task.CompletedTask;
            public Task ClearValue() => Task.CompletedTask;
            public Task<IEnumerable<IFileReference>> EnumerateFilesAsync() => Task.FromResult<IEnumerable<IFileReference>>(drawn ? new[] { this } : new IFileReference[0]);
            /// <summary>
            /// Every read gives the name stock.xlsx and ten zero bytes. The test checks only the
            /// shown name and the Import button, not the content.
            /// </summary>
            public Task<IFileInfo> ReadFileInfoAsync() => Task.FromResult<IFileInfo>(new BrowserFileInfo { Name = "stock.xlsx", Size = 10 });
            public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(new MemoryStream(new byte[10]));
            public Task<MemoryStream> CreateMemoryStreamAsync(int bufferSize) => Task.FromResult(new MemoryStream(new byte[10]));
        }

        [Fact]
        public void InventoryListFilePickedInTheOpenDialogEnablesImport()
        {
            using var ctx = new BunitContext();
            Host(ctx);
            ctx.Services.AddSingleton<IFileReaderService>(new PickedFile());
            var cut = ctx.Render<InvListsImport>();

            // Opening the dialog draws the file input. Find inside WaitForAssertion retries for up
            // to five seconds until the input exists.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => cut.Find("input[type=file]"), System.TimeSpan.FromSeconds(5));
            cut.Find("input[type=file]").Change("");

            cut.WaitForAssertion(() => Assert.Contains("stock.xlsx", cut.Markup), System.TimeSpan.FromSeconds(5));
            Assert.False(cut.FindAll("button").First(b => b.TextContent.Trim() == "Import").HasAttribute("disabled"));
        }

        [Fact]
        public async Task PriceListRowsOpenInTheReviewDialog()
        {
            using var ctx = new BunitContext();
            Host(ctx);
            var cut = ctx.Render<PriceListsImport>();
            var sheet = Sheet(3, new[] { "YourID", "StockName" }, new[] { "P1", "Copper pipe" }, new[] { "P2", "Elbow joint" });

            await cut.InvokeAsync(() => cut.Instance.processToExcel(sheet, 0, "prices.xlsx"));

            cut.WaitForAssertion(() => Assert.Contains("Elbow joint", cut.Markup), System.TimeSpan.FromSeconds(5));
            Assert.Contains("Copper pipe", cut.Markup);
        }

        [Fact]
        public void ContactsFromASheetAreReviewedThenSentToTheServer()
        {
            using var ctx = new BunitContext();
            var (api, _) = Host(ctx);
            // Added on the Api returned by Host; its reply text must appear on the page after the
            // run.
            api.Routes["/BulkCreateContacts"] = _ => "2 contacts created";
            var cut = ctx.Render<ContactsImport>();
            var sheet = Sheet(1, new[] { "Firstname", "Surname" }, new[] { "Ada", "Lovelace" }, new[] { "Alan", "Turing" });

            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => cut.FindComponent<InputFile>());
            // This page takes the file through Blazor's InputFile, so the upload uses bUnit's
            // InputFile support rather than a file reader fake.
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(sheet.ToArray(), "contacts.xlsx"));
            // Import fills the review from the sheet. Run Import, clicked once a surname shows,
            // sends the rows.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Import").Click();
            cut.WaitForAssertion(() => Assert.Contains("Lovelace", cut.Markup));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Run Import").Click();

            cut.WaitForAssertion(() => Assert.Contains("2 contacts created", cut.Markup));
            // Single fails unless exactly one request went to /BulkCreateContacts, and its body
            // must carry the second row's surname.
            var sent = api.Requests.Single(r => r.Path == "/BulkCreateContacts").Body;
            Assert.Contains("Turing", sent);
        }
    }
}
