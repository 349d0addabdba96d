using System;
using System.Threading.Tasks;
using Bunit;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// The upload progress dialog of part 010. Its callers' dialogClosed handlers cancel their upload,
    /// so closing the dialog after a finished upload must not report to them.
    /// </summary>
    public class FileLoadingDialogTests : BunitContext
    {
        [Fact]
        public async Task Closing_after_an_upload_hides_the_dialog_without_reporting_a_cancel()
        {
            int reported = 0;
            var cut = Render<FileLoadingDialog>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => reported++)));
            await cut.InvokeAsync(() => cut.Instance.openDialog("logo.png", 1, 1));
            cut.WaitForAssertion(() => Assert.Contains("logo.png", cut.Markup));
            await cut.InvokeAsync(() => cut.Instance.closeDialog());
            cut.WaitForAssertion(() => Assert.DoesNotContain("logo.png", cut.Markup));
            Assert.Equal(0, reported);
        }
    }
}
