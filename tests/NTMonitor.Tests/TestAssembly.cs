using Xunit;

// The program's database, monitor and resources are singletons: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
