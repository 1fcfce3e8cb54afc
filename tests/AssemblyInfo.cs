using Xunit;

// Tests bind loopback ports and share the Lrrp.Instance singleton: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
