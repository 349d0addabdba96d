using Xunit;

// The app keeps the signed-in company and user in process-wide state (AppContext3), which the page tests set, so the
// test classes run one after another rather than side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mibetix.Tests
{
    using System;
    using Bunit;
    using Microsoft.AspNetCore.Components;

    /// <summary>
    /// bunit checks a wait again only when the component renders, but the pages' async void handlers often send their
    /// call or run their callback after the last render; on a slower machine that check never comes. The tests' waits
    /// (this extension, found before bunit's own in every mibetix.Tests namespace) therefore also check again on a timer.
    /// </summary>
    public static class PollingWaits
    {
        public static void WaitForAssertion<TComponent>(this IRenderedComponent<TComponent> cut, Action assertion, TimeSpan? timeout = null)
            where TComponent : IComponent
        {
            var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (true)
            {
                try
                {
                    RenderedComponentWaitForHelperExtensions.WaitForAssertion(cut, assertion, TimeSpan.FromMilliseconds(100));
                    return;
                }
                catch (Bunit.Extensions.WaitForHelpers.WaitForFailedException) when (DateTime.UtcNow < end)
                {
                }
            }
        }
    }
}
