using System;
using System.Linq;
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

    /// <summary>A new scene object holding T and the other components.</summary>
    protected static T Make<T>(string name, params Type[] others) where T : Component
        => new GameObject(name, others.Prepend(typeof(T)).ToArray()).GetComponent<T>();
}
