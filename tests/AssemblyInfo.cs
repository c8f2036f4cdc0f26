using Xunit;

// The tests share PATH, the registry and the message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
