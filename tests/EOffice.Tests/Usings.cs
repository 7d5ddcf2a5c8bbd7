global using Xunit;
global using static EOffice.Tests.Browser;

// The tests share one running site and its database: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
