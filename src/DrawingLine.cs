/*
 * Records the mouse path as a line while drawingState is true, adding one point for each frame in
 * which the world position changed. Each point goes both to the LineRenderer and to the position
 * array, which other code reads together with pointCount after recording stops.
 */
using UnityEngine;

public class DrawingLine : MonoBehaviour
{

    public bool drawingState;
    private Vector3 preMousePos;
    private Vector3 mousePos;
    public int pointCount;
    private LineRenderer lineRenderer;
    public Vector3[] position = new Vector3[0];

    // Use this for initialization
    void Start()
    {
        drawingState = true;
        pointCount = 0;
        preMousePos = Vector3.zero;
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingLayerName = "Ink Line";
    }

    // Update is called once per frame
    void Update()
    {
        if (drawingState == true)
        {
            mousePos = Input.mousePosition;
            // ScreenToWorldPoint treats z as the distance from the camera, so every point lies 3
            // units in front of the main camera.
            mousePos.z = 3;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            if (preMousePos != mousePos)
            {
                pointCount++;
                GetComponent<LineRenderer>().numPositions = pointCount;
                System.Array.Resize(ref position, pointCount);
                GetComponent<LineRenderer>().SetPosition(pointCount - 1, mousePos);
                position[pointCount - 1] = mousePos;
                preMousePos = mousePos;
            }
        }
    }

    //此功能關閉 畫線
    public void killSelf()
    {
        Destroy(gameObject);
    }
}
