// The tests share one Windows Forms application, the registry and the stand-in host: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
