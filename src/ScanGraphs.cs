using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScanGraphs : MonoBehaviour
{
    public float graphsUpdate;
    // Use this for initialization
    void Start()
    {
        // Scans once immediately, then rescans every graphsUpdate seconds for the life of the
        // object.
        AstarPath.active.Scan();
        StartCoroutine(IEScanGraphs());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator IEScanGraphs()
    {
        yield return new WaitForSeconds(graphsUpdate);
        AstarPath.active.Scan();
        // Each pass starts a fresh coroutine instead of looping, so the rescans never stop while
        // the object is active.
        StartCoroutine(IEScanGraphs());
    }
}
