/*
 * Tests the generic dialogs under bUnit. Each test renders a dialog, opens it with openDialog on
 * the renderer's dispatcher, clicks its buttons, then checks the markup, the dialogClosed callback
 * and what was posted. RecordingApi stands in for the back end. It answers each path from a reply
 * table, using "true" and 200 OK when a path has no entry. It also records every request that
 * carries a body, so a test can check what a save sent or that it sent nothing. UseApi, or an
 * equivalent block of registrations, runs before the first Render of a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// The generic dialogs of part 010: alert, confirm, tax code and invoice stage edits, PDF view.
    /// </summary>
    public class DialogTests : BunitContext
    {
        /// <summary>Answers the token check and records each POST or PUT with its path and body.</summary>
        class RecordingApi : HttpMessageHandler
        {
            /// <summary>
            /// Each request that has content, in arrival order, as its absolute path (no query
            /// string) and its body text. Requests without a body are not recorded.
            /// </summary>
            public readonly List<(string Path, string Body)> Sent = new();
            /// <summary>
            /// Reply bodies keyed by absolute path. Tests add entries before rendering. Any path
            /// missing from the table gets the text "true".
            /// </summary>
            public readonly Dictionary<string, string> Replies = new() { ["/testToken"] = "1" };
            /// <summary>
            /// Optional status per path. A path missing here answers 200 OK, so a test adds an
            /// entry only to make one call fail.
            /// </summary>
            public readonly Dictionary<string, HttpStatusCode> Statuses = new();
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The body is read before the reply is built, so the record holds exactly the text
                // the component serialized.
                if (request.Content != null)
                    Sent.Add((request.RequestUri.AbsolutePath, await request.Content.ReadAsStringAsync(cancellationToken)));
                // For example, "/GetTaxCodes" mapped to "[]" gives an empty list, and an unmapped
                // save path gets "true".
                string reply = Replies.TryGetValue(request.RequestUri.AbsolutePath, out var r) ? r : "true";
                // The reply is always labelled JSON, even for plain text such as "Server error".
                // The status comes from Statuses, or is OK when the path has no entry.
                return new HttpResponseMessage(Statuses.TryGetValue(request.RequestUri.AbsolutePath, out var status) ? status : HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        /// <summary>Registers what the editable list dialogs inject, with <paramref name="api"/> behind the HttpClient.</summary>
        void UseApi(RecordingApi api)
        {
            // Relative request paths resolve against this base address, so the handler sees the
            // same absolute paths the reply tables are keyed on.
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            // An empty configuration with no keys set.
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            // Only the editable list dialogs get this client. The invoice stage test registers the
            // rest by hand without it.
            Services.AddScoped<PermissionsMethodsClient>();
        }

        public DialogTests()
        {
            // In loose mode, JS interop calls that were not set up return default values instead
            // of failing the test.
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        [Fact]
        public void AlertDialog_shows_the_message_and_reports_Ok()
        {
            // Stays null unless dialogClosed is raised, so a test can tell "never closed" apart
            // from false.
            bool? closed = null;
            var cut = Render<AlertDialog>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // openDialog runs through InvokeAsync so the state change and the re-render happen on
            // the renderer's dispatcher.
            cut.InvokeAsync(() => cut.Instance.openDialog("No Permission", "You may not edit this."));
            // WaitForAssertion retries after each render until the opened dialog's text appears.
            cut.WaitForAssertion(() => Assert.Contains("You may not edit this.", cut.Markup));
            Assert.Contains("No Permission", cut.Markup);
            // The alert renders a single button, which reports true.
            cut.Find("button").Click();
            Assert.True(closed);
        }

        [Fact]
        public void ConfirmDialog_reports_Cancel_as_false()
        {
            bool? closed = null;
            var cut = Render<ConfirmDialog>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog("Delete", "Delete this line?"));
            cut.WaitForAssertion(() => Assert.Contains("Delete this line?", cut.Markup));
            // Single also checks that exactly one button reads Cancel.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Cancel").Click();
            Assert.False(closed);
        }

        [Fact]
        public void EditTaxCode_hands_back_a_copy_of_the_code()
        {
            TaxCodes returned = null;
            var code = new TaxCodes { TaxCodeID = 7, reference = "T1", valueText = "Standard", value = 20m };
            var cut = Render<EditTaxCode>(p => p.Add(c => c.dialogClosed, (Action<string, TaxCodes>)((s, t) => returned = t)));
            // An empty first argument is passed, with the code to edit as the second.
            cut.InvokeAsync(() => cut.Instance.openDialog("", code));
            cut.WaitForAssertion(() => Assert.Contains("Edit Tax Code", cut.Markup));
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.NotNull(returned));
            // The handed-back object is a different instance, yet the next assertion finds all
            // four values copied unchanged.
            Assert.NotSame(code, returned);
            Assert.Equal((7, "T1", "Standard", 20m), (returned.TaxCodeID, returned.reference, returned.valueText, returned.value.Value));
        }

        [Fact]
        public void TaxCodesDDDialog_writes_an_edit_to_the_new_row_that_was_edited()
        {
            var api = new RecordingApi();
            api.Replies["/GetTaxCodes"] = "[]";
            api.Replies["/updateTaxCodesValues"] = "{\"value\":true,\"data\":\"\"}";
            UseApi(api);
            var cut = Render<TaxCodesDDDialog<TaxCodes>>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // Opened with 0 and no list. The tax code list comes back empty from "/GetTaxCodes".
            cut.InvokeAsync(() => cut.Instance.openDialog(0, null));
            cut.WaitForAssertion(() => Assert.Contains("Add New", cut.Markup));

            // Two new codes, then the second one is given its reference through the edit dialog.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Add New").Click();
            // A second new row. Each row shows an edit icon, so two icons are expected.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Add New").Click();
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("button i.fa-edit").Count));
            // MouseUp is raised on the button that holds the second row's edit icon.
            cut.FindAll("button i.fa-edit")[1].ParentElement.MouseUp();
            cut.WaitForAssertion(() => Assert.Single(cut.FindAll("input[placeholder='Reference']")));
            cut.Find("input[placeholder='Reference']").Change("VAT2");
            // Two Save buttons are on screen. The edit dialog's Save is primary and not flat and
            // stores the row. The list dialog's flat Save then posts the list.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save" && b.ClassList.Contains("e-primary") && !b.ClassList.Contains("e-flat")).Click();
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save" && b.ClassList.Contains("e-flat")).Click();

            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == "/updateTaxCodesValues"));
            var rows = System.Text.Json.JsonDocument.Parse(api.Sent.Single(s => s.Path == "/updateTaxCodesValues").Body).RootElement; // ReferenceHandler.Preserve wraps the list in $values
            // Reads each row's reference in list order, turning a JSON null into a C# null.
            var refs = rows.GetProperty("$values").EnumerateArray().Select(r => r.GetProperty("reference").ValueKind == System.Text.Json.JsonValueKind.Null ? null : r.GetProperty("reference").GetString()).ToList();
            // The first new row stays null and the second holds "VAT2", so the edit lands on the
            // row that was edited and not on the first new one.
            Assert.Equal(new string[] { null, "VAT2" }, refs);
        }

        [Fact]
        public void EditInvoiceStage_keeps_a_type_within_100_percent_and_saves_new_stages()
        {
            var api = new RecordingApi();
            var client = new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") };
            Services.AddSingleton(client);
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            bool closed = false;
            var cut = Render<EditInvoiceStage>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // An existing 30% stage that the dialog checks the edited stage against.
            var others = new List<InvoiceStages> { new InvoiceStages { StageID = 1, Name = "Deposit", Percentage = 30 } };

            // The arguments open a new stage for activity type 4. The test later checks that this
            // ID reaches the posted body.
            cut.InvokeAsync(() => cut.Instance.openDialog(new InvoiceStages { Name = "Final", Percentage = 80 }, others, 4, true));
            cut.WaitForAssertion(() => Assert.Contains("New Invoice Stage", cut.Markup));
            // A fresh stage is made for the type, so the given one's 80% is not carried over.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.True(closed));
            // Single also checks that exactly one add request was posted.
            var saved = api.Sent.Single(s => s.Path == "/AddInvoiceStageToGCM");
            Assert.Contains("\"ActivityTypeID\":4", saved.Body);

            // Reset so the second save can be seen not to close the dialog.
            closed = false;
            // 80% here plus the other stage's 30% makes 110%, which is over 100.
            var existing = new InvoiceStages { StageID = 2, Name = "Final", Percentage = 80, ActivityTypeID = 4 };
            // A null type and false open the given stage for editing.
            cut.InvokeAsync(() => cut.Instance.openDialog(existing, others, null, false));
            cut.WaitForAssertion(() => Assert.Contains("Edit Invoice Stage", cut.Markup));
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.Contains("more than 100%", cut.Markup));
            Assert.False(closed);
            // A refused save posts no update.
            Assert.DoesNotContain(api.Sent, s => s.Path == "/UpdateInvoiceStageToGCM");
        }

        [Fact]
        public void InvoiceStagesEstimate_refuses_amounts_that_exceed_the_estimate_total()
        {
            var api = new RecordingApi();
            // Empty stage and item-type lists, so the schedule starts with no stages.
            api.Replies["/GetInvoiceEstimateStagesForOrder"] = "[]";
            api.Replies["/GetEstItemTypes"] = "[]";
            UseApi(api);
            var cut = Render<InvoiceStagesEstimateDDDialog<InvoiceEstimateStages>>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // Order 5 with an estimate total of 1000.
            cut.InvokeAsync(() => cut.Instance.openDialog(5, 1000m, null));
            cut.WaitForAssertion(() => Assert.Contains("Remaining from original estimate", cut.Markup));

            // Amount mode, two stages of 500.50 each: 1001.00 against an estimate of 1000.00.
            cut.Find("input.e-switch").Change(false);
            // Two Add clicks give two stage rows.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Add").Click();
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Add").Click();
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input[placeholder='Payment Amount']").Count));
            // Each amount is set to 500.50. Together they make 1001.00, which is over the 1000.00
            // estimate.
            for (int i = 0; i < 2; i++)
                cut.FindAll("input[placeholder='Payment Amount']")[i].Change("500.50");
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();

            cut.WaitForAssertion(() => Assert.Contains("Schedule total cannot be greater than the total.", cut.Markup));
            // The refused schedule is never posted.
            Assert.DoesNotContain(api.Sent, s => s.Path == "/SaveInvoiceEstStage");
        }

        /// <summary>
        /// A dialog's position handler takes what a position radio sends, its text ("left top"), as
        /// the dialog's X and Y; it took a bool, whose text has no space, and threw.
        /// </summary>
        [Theory]
        [InlineData(typeof(AICalcDialog))]
        [InlineData(typeof(EstTypeDDDialog<Orders_Item_Types>))]
        [InlineData(typeof(TakeoffUnitMissing))]
        [InlineData(typeof(AssetSubTypeDDDialog<Assets_SubTypes>))]
        [InlineData(typeof(DataLoadingDialog))]
        [InlineData(typeof(SpareDDDialog<SpareDropdownValues>))]
        [InlineData(typeof(GenericEditListDialog<Job_Titles>))]
        [InlineData(typeof(AccountsExport))]
        public void Position_handler_takes_X_and_Y_from_the_picked_position(Type dialog)
        {
            var api = new RecordingApi();
            // Some of the dialogs load stock categories when they start, so that path gets an
            // empty list.
            api.Replies["/GetStockListCategory"] = "[]";
            UseApi(api);
            object instance = null;
            // The dialog type is only known at run time, so a render fragment opens it by Type and
            // captures the instance through a component reference.
            var cut = Render(b => { b.OpenComponent(0, dialog); b.AddComponentReferenceCapture(1, r => instance = r); b.CloseComponent(); });
            // OnChangeHandler is a non-public instance method, so it is found by reflection.
            var handler = dialog.GetMethod("OnChangeHandler", BindingFlags.NonPublic | BindingFlags.Instance);
            // Invoked on the dispatcher with the text a position radio sends.
            cut.InvokeAsync(() => handler.Invoke(instance, new object[] { new Syncfusion.Blazor.Buttons.ChangeArgs<string> { Value = "left top" } }));
            // Xvalue and Yvalue are public fields read by reflection. The expected values are the
            // two words of "left top".
            Assert.Equal(("left", "top"), ((string)dialog.GetField("Xvalue").GetValue(instance), (string)dialog.GetField("Yvalue").GetValue(instance)));
        }

        /// <summary>
        /// The drop-down list editor (GenericEditListDialog, as a contact's job titles open it): a
        /// save that the back end refuses with an error status shows as the error text, and the
        /// dialog stays open.
        /// </summary>
        [Fact]
        public void GenericEditListDialog_shows_a_refused_save_as_its_error()
        {
            var api = new RecordingApi();
            api.Replies["/GetStockListCategory"] = "[]";
            // The save path answers with an error body and a 500 status.
            api.Replies["/updateGenericListsJobTitles"] = "Server error";
            api.Statuses["/updateGenericListsJobTitles"] = HttpStatusCode.InternalServerError;
            UseApi(api);
            bool? closed = null;
            var cut = Render<GenericEditListDialog<Job_Titles>>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // Opened with 1 and a list holding one job title, which appears once rendered.
            cut.InvokeAsync(() => cut.Instance.openDialog(1, new System.Collections.ObjectModel.ObservableCollection<Job_Titles> { new Job_Titles { ID = 1, JobTitle = "Engineer" } }));
            cut.WaitForAssertion(() => Assert.Contains("Engineer", cut.Markup));
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();

            cut.WaitForAssertion(() => Assert.Contains("Unable to save values.", cut.Markup));
            // A null callback value shows the dialog never reported closing.
            Assert.Null(closed);
        }

        /// <summary>
        /// The accounts CSV (AccountsExport, the estimates list's "Estimates as csv"): a customer name
        /// or reference holding a comma or a quote is quoted, so the row keeps its eleven columns.
        /// </summary>
        [Fact]
        public void AccountsExport_csv_quotes_a_name_or_reference_that_holds_a_comma()
        {
            var api = new RecordingApi();
            // One order. Its reference holds a comma, and its customer name holds both a comma and
            // double quotes. GROSS2 is 200.
            api.Replies["/GetOrdersForSage"] = "[{\"OrderID\":1,\"GROSS2\":200,\"UserDefinedReference\":\"Kitchen, phase 1\",\"Customer\":{\"CustomerID\":1,\"CustomerRef\":\"1\",\"CustomerName\":\"Smith, John \\\"JJ\\\"\"}}]";
            UseApi(api);
            // The module that saveAsFile is called on. Setting up the void call lets it complete
            // and records its arguments.
            var module = JSInterop.SetupModule("./_content/mibetix.UIComponents/ScreenSizeJSInterop.js");
            module.SetupVoid("saveAsFile", _ => true);
            var cut = Render<AccountsExport>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // The export opens for 4 and asks a Yes question before building the file.
            cut.InvokeAsync(() => cut.Instance.openDialog(4));
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent.Trim() == "Yes"));
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.Single(module.Invocations, i => i.Identifier == "saveAsFile"));
            // The second argument of saveAsFile is the file as base64, decoded here as UTF-8 text.
            var csv = Encoding.UTF8.GetString(Convert.FromBase64String((string)module.Invocations.Single(i => i.Identifier == "saveAsFile").Arguments[1]));
            // Index 1 skips the header row. Fields with commas or quotes are wrapped in quotes,
            // with inner quotes doubled, so "JJ" becomes ""JJ"". Empty fields are kept, so the row
            // has eleven columns.
            Assert.Equal("Estimate,1,,\"Smith, John \"\"JJ\"\"\",\"Kitchen, phase 1\",,No Description,200,,,", csv.Split(Environment.NewLine)[1]);
        }

        [Fact]
        public void PDFComponent_shows_the_document_it_is_given()
        {
            var cut = Render<PDFComponent>();
            // Any base64 text serves, since the component only embeds it.
            cut.InvokeAsync(() => cut.Instance.loadData("JVBERi0="));
            // The embed source is the PDF data-URI prefix followed by the given base64, unchanged.
            cut.WaitForAssertion(() => Assert.Equal("data:application/pdf;base64,JVBERi0=", cut.Find("embed").GetAttribute("src")));
        }
    }
}
