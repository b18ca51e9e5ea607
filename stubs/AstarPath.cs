// Stand-in for the A* Pathfinding Project's AstarPath: no graphs, it only counts the scans asked of it.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public int scans;

    void Awake()
    {
        active = this;
    }

    public void Scan()
    {
        scans++;
    }
}
