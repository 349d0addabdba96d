/*
 * Checks the default payment choice, then opens the subscription dialog against a fake back end
 * whose status reply holds a lapsed plan. It then checks the dialog's text, the account code the
 * dialog sent and that its button reports closing through the callback.
 */
using System;
using Bunit;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Administration
{
    /// <summary>
    /// The tenant payment part of 001: the payment choices start at one user, monthly, and the subscription dialog shows
    /// what the back end reports; nothing here makes a subscription paid.
    /// </summary>
    public class SubscriptionTests : BunitContext
    {
        readonly FakeAdminApi api = new();

        public SubscriptionTests()
        {
            api.AddTo(this);
        }

        [Fact]
        public void Subscription_dialog_shows_an_unpaid_account_as_not_subscribed()
        {
            var choice = new infoSelected();
            Assert.Equal(("Monthly", "0", 1), (choice.Length, choice.Type, choice.Users));
            Assert.Empty(choice.ResultPlansList);

            api.Reply("/GetAllCompany", new Companies { CompanyCatalog = "acme-1", Email = "office@acme.test" });
            // The expiry is a day in the past, so the plan has already lapsed when the dialog
            // reads it.
            api.Reply("/GetSubscriptionStatus", new MYSPlanStatus { ExpirationReason = "non - payment", ExpiresAt = DateTime.UtcNow.AddDays(-1) });
            // Nullable, so the final assertion can tell a callback that never fired (null) from
            // one that fired with false.
            bool? closed = null;
            var cut = Render<WrapperSubscriptionDialog>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog("Your Subscription", true, false));
            cut.WaitForAssertion(() => Assert.Contains("No active subscription.", cut.Markup), TimeSpan.FromSeconds(10));
            Assert.Contains("non - payment", cut.Markup);
            // The status request must carry the company record's CompanyCatalog value as its
            // accountCode.
            Assert.Contains("\"accountCode\":\"acme-1\"", api.Sent.Find(s => s.Path == "/GetSubscriptionStatus").Body);
            cut.Find(".subscriptionWizard button").Click();
            Assert.True(closed);
        }
    }
}
