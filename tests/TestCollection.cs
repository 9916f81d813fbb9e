using Xunit;

// The app is static (one Application, one container, one main loop): all tests are one collection, run one at a time.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly, DisableTestParallelization = true)]
