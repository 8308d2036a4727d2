using Xunit;

// The tests open WinForms windows and remoting channels under Mono, which don't bear running side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
