using Xunit;

// Tests that drive the engine stand-in or the game's statics inside the test process share one
// scene, so they run one at a time.
[CollectionDefinition("InProcess", DisableParallelization = true)]
public class InProcess { }
