using UnityEngine;

/// <summary>
/// An instance of an ObjectPoolController; it makes itself available by pushing itself onto the pool.
/// </summary>
public class ObjectOfPool : MonoBehaviour
{
    public Vector3 poolPos;
    public ObjectPoolController poolController;
    public string componentName;

    void Start()
    {
        // Set by GenerateObjectWithComponent, so every instance gets the named component.
        if (!string.IsNullOrEmpty(componentName))
            gameObject.AddComponent(System.Type.GetType(componentName));
        poolController.objectPool.Push(this);
    }

    /// <summary>
    /// Moves the instance back to poolPos and makes it available again.
    /// </summary>
    public void BackToPool()
    {
        transform.position = poolPos;
        poolController.objectPool.Push(this);
    }
}
