// Program.p is one static profile shared by every test, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
