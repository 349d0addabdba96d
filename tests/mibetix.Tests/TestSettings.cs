using Xunit;

// The app keeps the signed-in company and user in process-wide state (AppContext3), which the page tests set, so the
// test classes run one after another rather than side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
