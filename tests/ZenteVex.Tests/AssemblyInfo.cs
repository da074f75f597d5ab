using Xunit;

// The add-in keeps its state (language, settings, sign-in) in statics, as the host has one add-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
