/*
 * Pool instances are children of the pool, parked at poolPos, handed out by GetObject and returned
 * with BackToPool.
 */
using UnityEngine;
using Xunit;

public class PoolTests : SceneTest
{
    static readonly Vector3 poolPos = new Vector3(5, 5, 0);

    static GameObject Prefab() => Host.Prefab(new GameObject("Bullet", typeof(ObjectOfPool)));

    [Fact]
    public void GenerateAtStartMakesInstancesAtPoolPosThatComeBackWhenPutBack()
    {
        ObjectPoolController pool = Make<ObjectPoolController>("Pool");
        pool.obj = Prefab();
        pool.objectCount = 2;
        pool.poolPos = poolPos;
        pool.generateAtStart = true;
        // Two frames give generateAtStart time to create both instances before they are counted.
        Host.Frame(0.1f, 2);

        Assert.Equal(2, pool.transform.childCount);
        ObjectOfPool first = pool.GetObject();
        ObjectOfPool second = pool.GetObject();
        Assert.NotSame(first, second);
        Assert.Equal(poolPos, second.transform.position);
        Assert.Same(pool.transform, second.transform.parent);

        first.transform.position = Vector3.zero;
        first.BackToPool();
        // The first instance was moved to the origin, so its return to poolPos shows that
        // BackToPool resets position, and the next GetObject hands out that same instance.
        Assert.Same(first, pool.GetObject());
        Assert.Equal(poolPos, first.transform.position);
    }

    [Fact]
    public void GetObjectGivesNullOnceThePoolIsEmpty()
    {
        ObjectPoolController pool = Make<ObjectPoolController>("Pool");
        pool.GenerateObject(Prefab(), 1, poolPos);
        // Instances from GenerateObject are handed out only after a frame has passed. With one
        // instance, the call after that one is null again.
        Assert.Null(pool.GetObject());
        Host.Frame(0.1f);

        Assert.NotNull(pool.GetObject());
        Assert.Null(pool.GetObject());
    }

    [Fact]
    public void GenerateObjectWithComponentGivesEachInstanceTheNamedComponent()
    {
        ObjectPoolController pool = Make<ObjectPoolController>("Pool");
        // The component is named only by the string "HitEffect".
        pool.GenerateObjectWithComponent(Prefab(), 2, poolPos, "HitEffect");
        Host.Frame(0.1f);

        Assert.NotNull(pool.GetObject().GetComponent<HitEffect>());
        Assert.NotNull(pool.GetObject().GetComponent<HitEffect>());
    }
}
