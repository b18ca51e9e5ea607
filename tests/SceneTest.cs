global using static BootScene;
using UnityEngine;
using Xunit;

// The stand-in engine is one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }
}
