/*
 * Tests for the job list's delete, status, e-mail and clone dialogs and for the expense delete
 * dialog. Each test sets up canned replies on the fake API, renders the dialog with a callback
 * that records what it hands back, and opens it through its openDialog method. It then clicks a
 * button by its text and checks two things: the callback's result and the request bodies the fake
 * API recorded. A last test drives a private position handler by reflection on three dialog types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.MelbeVik.Pages.Work.ExpensesPages;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.shared.ModelsCore;
using Bunit;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job list's dialogs (delete, clone, status, e-mail) and the expense delete dialog.</summary>
    public class JobDialogTests : WorkTestContext
    {
        [Fact]
        public void JobsDeletes_deletes_the_one_job_it_was_opened_for()
        {
            // The stub marks the deleted job as inactive and keeps ID 7, so the callback's list
            // can be checked against the job the dialog was opened with.
            Api.On("/DeleteJob", (_, body) => new { ActivityItemID = 7, InActive = true });
            List<Activities_Items> closed = null;
            var cut = Render<JobsDeletes>(p => p.Add(c => c.dialogClosed, (Action<List<Activities_Items>>)(l => closed = l)));
            // openDialog runs through InvokeAsync so that it executes on the renderer's
            // dispatcher, as component code must.
            cut.InvokeAsync(() => cut.Instance.openDialog(null, "Delete Job", "Are you sure you want to delete this job?", new Activities_Items { ActivityItemID = 7 }));
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete this job?", cut.Markup));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            // Exactly one job comes back, so the dialog does not fold in any other selection.
            Assert.Equal(7, closed.Single().ActivityItemID);
            // The posted body is JSON carrying the job's ID, which shows the request was built
            // from the job passed to openDialog.
            Assert.Contains("\"ActivityItemID\":7", Api.Calls("/DeleteJob").Single().Body);
        }

        [Fact]
        public void JobsStatus_sends_the_selected_jobs_with_the_chosen_flags()
        {
            Api.On("/changeStatus", true);
            List<Activities_Items> closed = null;
            var jobs = new List<Activities_Items> { new Activities_Items { ActivityItemID = 3 }, new Activities_Items { ActivityItemID = 4 } };
            var cut = Render<JobsStatus>(p => p.Add(c => c.dialogClosed, (Action<List<Activities_Items>>)(l => closed = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog(jobs));
            ClickButton(cut, "Yes");
            // Assert.Same requires the callback to receive the very list given to openDialog, not
            // a copy or a reloaded list.
            cut.WaitForAssertion(() => Assert.Same(jobs, closed));
            // Both selected jobs travel in one request, so a single recorded call must hold IDs 3
            // and 4.
            var body = Api.Calls("/changeStatus").Single().Body;
            Assert.Contains("\"ActivityItemID\":3", body);
            Assert.Contains("\"ActivityItemID\":4", body);
        }

        [Fact]
        public void JobsEmail_sends_the_job_sheets_to_the_assigned_user_by_default()
        {
            Api.On("/ProcessJobsheetEmail", true);
            var cut = Render<JobsEmail>();
            cut.InvokeAsync(() => cut.Instance.openDialog(new List<Activities_Items> { new Activities_Items { ActivityItemID = 11 } }));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/ProcessJobsheetEmail")));
            var body = Api.Calls("/ProcessJobsheetEmail").Single().Body;
            Assert.Contains("11", body);
            // No option is touched before Yes, so sendToUser being true in the body is the
            // dialog's default.
            Assert.Contains("\"sendToUser\":true", body);
        }

        [Fact]
        public void JobsClone_offers_the_clone_options_asks_to_confirm_and_Cancel_clones_nothing()
        {
            Api.On("/CreateJobClone", new Activities_Items { ActivityItemID = 9 });
            bool? closed = null;
            var cut = Render<JobsClone>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // The job is given an empty Activities object rather than leaving Activity null.
            cut.InvokeAsync(() => cut.Instance.openDialog(new List<Activities_Items> { new Activities_Items { ActivityItemID = 8, Activity = new Activities() } }));
            cut.WaitForAssertion(() => Assert.Contains("Clone job type", cut.Markup));
            ClickButton(cut, "Yes");
            // The first Yes only moves from the options step to a confirmation prompt; the clone
            // request would come after that.
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to clone selected jobs?", cut.Markup));
            ClickButton(cut, "Cancel");
            // An absent call cannot be waited for, so a fixed pause lets any stray request or
            // callback arrive before the emptiness checks.
            System.Threading.Thread.Sleep(300);
            Assert.Empty(Api.Calls("/CreateJobClone"));
            // closed stays null because Cancel must not invoke dialogClosed at all, not even with
            // false.
            Assert.Null(closed);
        }

        [Fact]
        public void ExpensesDelete_deletes_one_expense_by_id()
        {
            // The stub parses the request body as a long and returns it as the expense ID, so the
            // returned expense echoes the ID that was sent.
            Api.On("/DeleteExpense", (_, body) => new Expenses { ExpenseID = long.Parse(body), Description = "Parking" });
            List<Expenses> closed = null;
            var cut = Render<ExpensesDelete>(p => p.Add(c => c.dialogClosed, (Action<List<Expenses>>)(l => closed = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog(5));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            Assert.Equal(5, closed.Single().ExpenseID);
            // The ID goes as the bare body text "5", not as a JSON object.
            Assert.Equal("5", Api.Calls("/DeleteExpense").Single().Body);
        }

        [Fact]
        public void ExpensesDelete_opened_without_an_id_after_one_deletes_the_selection()
        {
            Api.On("/DeleteExpense", (_, body) => new Expenses { ExpenseID = long.Parse(body) });
            Api.On("/DeleteExpenses", (_, body) => new List<Expenses> { new Expenses { ExpenseID = 6 }, new Expenses { ExpenseID = 8 } });
            var selection = new List<Expenses> { new Expenses { ExpenseID = 6 }, new Expenses { ExpenseID = 8 } };
            List<Expenses> closed = null;
            // ExpensesDelete is rendered inside a CascadingValue named "selectedConts", which is
            // how it receives the current selection of expenses 6 and 8.
            var cut = Render<Microsoft.AspNetCore.Components.CascadingValue<List<Expenses>>>(p => p.Add(c => c.Name, "selectedConts").Add(c => c.Value, selection)
                .AddChildContent<ExpensesDelete>(d => d.Add(c => c.dialogClosed, (Action<List<Expenses>>)(l => closed = l))));
            var dialog = cut.FindComponent<ExpensesDelete>();
            // The first open deletes a single expense by ID 5 and goes to /DeleteExpense.
            dialog.InvokeAsync(() => dialog.Instance.openDialog(5));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            // The capture is reset so the next wait proves a second callback happened.
            closed = null;
            // Reopening with null must forget the earlier ID 5 and fall back to the cascaded
            // selection.
            dialog.InvokeAsync(() => dialog.Instance.openDialog(null));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            // Only the first confirmation hit the single-delete endpoint, so the second went to
            // the bulk one with both selected IDs.
            Assert.Single(Api.Calls("/DeleteExpense"));
            var body = Assert.Single(Api.Calls("/DeleteExpenses")).Body;
            Assert.Contains("\"ExpenseID\":6", body);
            Assert.Contains("\"ExpenseID\":8", body);
        }

        /// <summary>
        /// A dialog's position handler takes what a position radio sends, its text ("left top"), as the dialog's X and Y;
        /// it took a bool, whose text has no space, and threw.
        /// </summary>
        [Theory]
        [InlineData(typeof(ExpensesDelete))]
        [InlineData(typeof(JobsStatus))]
        [InlineData(typeof(JobsDeletes))]
        public void Position_handler_takes_X_and_Y_from_the_picked_position(Type dialog)
        {
            object instance = null;
            // The dialog type is only known at run time, so it is rendered through a builder, and
            // AddComponentReferenceCapture hands back the created instance.
            var cut = Render(b => { b.OpenComponent(0, dialog); b.AddComponentReferenceCapture(1, r => instance = r); b.CloseComponent(); });
            // OnChangeHandler is a non-public instance method, so it has to be looked up by
            // reflection with those binding flags.
            var handler = dialog.GetMethod("OnChangeHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The radio's change argument carries the text "left top", the form a position radio
            // sends.
            cut.InvokeAsync(() => handler.Invoke(instance, new object[] { new Syncfusion.Blazor.Buttons.ChangeArgs<string> { Value = "left top" } }));
            // Xvalue and Yvalue are read as public fields and must hold the two words of the text
            // split at the space.
            Assert.Equal(("left", "top"), ((string)dialog.GetField("Xvalue").GetValue(instance), (string)dialog.GetField("Yvalue").GetValue(instance)));
        }
    }
}
