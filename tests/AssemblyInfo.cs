using Xunit;

// The tests share one mail server and its mailboxes: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
