using Xunit;

// The game's facade, the engine stand-in and the stores are process-wide singletons: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
