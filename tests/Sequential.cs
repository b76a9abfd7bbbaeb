using Xunit;

// The engine is one world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
