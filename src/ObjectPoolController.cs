/*
 * Fills the scene with pooled instances of a prefab, parented under this object at poolPos. Before
 * cloning, each generator writes poolPos, this controller and, in one variant, a component name
 * into the prefab's ObjectOfPool component. GenerateObejct uses the inspector fields and runs at
 * Start when generateAtStart is set; the two public methods take the same values as arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolController : MonoBehaviour
{
    /// <summary>
    /// The last entry pushed is handed out first.
    /// </summary>
    public Stack<ObjectOfPool> objectPool = new Stack<ObjectOfPool>();
    public Vector3 poolPos;
    public int objectCount;
    public GameObject obj;
    public bool generateAtStart;
    private bool generate;
    // Use this for initialization
    void Start()
    {
        if (generateAtStart)
        {
            GenerateObejct();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void GenerateObejct()
    {
        ObjectOfPool objPool = obj.GetComponent<ObjectOfPool>();
        objPool.poolPos = poolPos;
        objPool.poolController = this;
        for (int i = 0; i < objectCount; ++i)
            Instantiate(obj, poolPos, transform.rotation, transform);

        generate = true;
    }

    public void GenerateObject(GameObject obj, int objectCount, Vector3 poolPos)
    {

        ObjectOfPool objPool = obj.GetComponent<ObjectOfPool>();
        objPool.poolPos = poolPos;
        objPool.poolController = this;
        for (int i = 0; i < objectCount; ++i)
            Instantiate(obj, poolPos, transform.rotation, transform);

        generate = true;
    }

    public void GenerateObjectWithComponent(GameObject obj, int objectCount, Vector3 poolPos, string componentName)
    {
        ObjectOfPool objPool = obj.GetComponent<ObjectOfPool>();
        objPool.poolPos = poolPos;
        objPool.poolController = this;
        objPool.componentName = componentName;
        for (int i = 0; i < objectCount; ++i)
            Instantiate(obj, poolPos, transform.rotation, transform);

        generate = true;
    }
    /// <summary>
    /// Nothing in this class pushes onto objectPool; this returns null while the stack is empty.
    /// </summary>
    public ObjectOfPool GetObject()
    {
        if (objectPool.Count != 0)
            return objectPool.Pop();
        else
            return null;
    }
}
