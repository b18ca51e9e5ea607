/*
 * Recognizes a spell drawn with the mouse within a time limit. start_drawing opens the window;
 * Update spawns a DrawingLine child on each press and, on each release, ends that stroke and runs
 * check_type. check_type turns all strokes into two digit strings, the columns and rows of a 9×9
 * grid that they visit, and scores these against eight stored keys by longest common subsequence.
 * A match casts the spell through PlayerController and removes the strokes, and the time limit
 * removes them too. GameManager reads startDrawing to show its touch mask.
 */
using UnityEngine;

public class HandwritingContorler : MonoBehaviour
{


    public GameObject gameObjLine;

    [Tooltip("畫符咒的時間")]
    public float drawingTime;

    [Tooltip("手寫的相似率")]
    public float similarRate1;

    [Tooltip("key的相似率")]
    public float similarRate2;

    private struct Grid
    {
        public string vertical;
        public string horizontal;
    };

    Fenvevo.SkillType skillType;

    public bool startDrawing;

    private bool drawingState;
    private bool button;

    private float time;

    private int lineCount;

    private int gridSize = 9;
    /// <summary>
    /// All 8 keys are tested.
    /// </summary>
    private int keyCount = 8;
    /// <summary>
    /// skillKey, keyLineCount and keyType are parallel arrays indexed by key; keyLineCount gives
    /// the number of strokes each key requires.
    /// </summary>
    Grid[] skillKey = new Grid[8];
    int[] keyLineCount = { 1, 1, 1, 1, 3, 3, 3, 3 };
    Fenvevo.SkillType[] keyType = {
                                    Fenvevo.SkillType.lightning,Fenvevo.SkillType.lightning,
		                            Fenvevo.SkillType.fire,Fenvevo.SkillType.fire,
		                            Fenvevo.SkillType.ice,Fenvevo.SkillType.ice,
		                            Fenvevo.SkillType.ice,Fenvevo.SkillType.ice };
    GameObject[] arrayLine = new GameObject[0];

    // Use this for initialization
    void Start()
    {
        drawingState = false;

        button = false;

        startDrawing = false;

        skillKey[0].horizontal = "654321012345678765432";
        skillKey[0].vertical = "01234345678";

        skillKey[1].horizontal = "321012345678765";
        skillKey[1].vertical = "012345678";

        skillKey[2].horizontal = "876543210123456787654345";
        skillKey[2].vertical = "321012345678765456";

        skillKey[3].horizontal = "65432101234567876543";
        skillKey[3].vertical = "210123456787654";

        skillKey[4].horizontal = "01234567876543211234567";
        skillKey[4].vertical = "4012345678012345678";

        skillKey[5].horizontal = "01234567812345677654321";
        skillKey[5].vertical = "4012345678012345678";

        skillKey[6].horizontal = "76543211234567012345678";
        skillKey[6].vertical = "0123456780123456784";

        skillKey[7].horizontal = "12345677654321012345678";
        skillKey[7].vertical = "0123456780123456784";
    }

    // Update is called once per frame
    void Update()
    {
        // button mirrors whether the left mouse button is held this frame.
        if (!Input.GetMouseButton(0))
            button = false;
        else if (Input.GetMouseButton(0))
            button = true;

        if (startDrawing == true)
        {
            // A release ends the newest stroke. If no key matches, the strokes are kept, so a
            // three-stroke key can only match after the third release.
            if (drawingState == true && button == false)
            {

                skillType = Fenvevo.SkillType.nothing;

                arrayLine[lineCount - 1].GetComponent<DrawingLine>().drawingState = false;
                drawingState = false;

                skillType = check_type();
                if (skillType != Fenvevo.SkillType.nothing)
                {
                    delete_line();
                    startDrawing = false;
                }
            }
            else if (drawingState == false && button == true)
            {
                // A press starts a new stroke, and the spawned DrawingLine begins recording on its
                // own.
                drawingState = true;

                ++lineCount;
                System.Array.Resize<GameObject>(ref arrayLine, lineCount);
                arrayLine[lineCount - 1] = Instantiate(gameObjLine);
                arrayLine[lineCount - 1].transform.parent = this.gameObject.transform;
            }
        }

        if (startDrawing == true)
        {
            // Measured in real time since start_drawing, so timeScale has no effect. When the
            // limit passes, the strokes are removed whether or not any matched.
            if ((Time.realtimeSinceStartup - time) >= (drawingTime))
            {
                startDrawing = false;
                drawingState = false;
                delete_line();
            }
        }
    }

    private Grid cutting_grid()
    {
        float xMin = float.MaxValue;
        float xMax = float.MinValue;
        float yMin = float.MaxValue;
        float yMax = float.MinValue;

        // First pass: finds the bounding box of every point in every stroke.
        for (int i = 0; i < lineCount; ++i)
        {
            DrawingLine drawingLine = arrayLine[i].GetComponent<DrawingLine>();
            for (int j = 0; j < drawingLine.pointCount; ++j)
            {
                float x = drawingLine.position[j].x;
                float y = drawingLine.position[j].y;

                //xMax, xMin
                if (x > xMax)
                    xMax = x;
                if (x < xMin)
                    xMin = x;

                //yMax, yMin
                if (y > yMax)
                    yMax = y;
                if (y < yMin)
                    yMin = y;
            }
        }

        //vertical表y座標, horizontal表x座標,切割空間為9*9, xRange[],yRange[]存座標區間
        float[] xRange = new float[gridSize + 1];
        float[] yRange = new float[gridSize + 1];
        for (int i = 0; i < gridSize + 1; ++i)
        {
            // xRange rises from xMin while yRange falls from yMax, so column 0 is leftmost and row
            // 0 is topmost. Example: xMin 0 and xMax 9 give cells one unit wide, and x = 2.5 falls
            // in column 2.
            xRange[i] = xMin + (xMax - xMin) / gridSize * i;
            yRange[i] = yMax - (yMax - yMin) / gridSize * i;
        }

        Grid lineGrid;
        lineGrid.horizontal = "";
        lineGrid.vertical = "";

        for (int i = 0; i < lineCount; ++i)
        {
            DrawingLine drawingLine = arrayLine[i].GetComponent<DrawingLine>();
            // Reset for each stroke, so a stroke's first cell is appended alone, without filling
            // the gap from the previous stroke.
            int lineGridY = -1, lineGridX = -1;
            int pointCount = drawingLine.pointCount;
            Vector3[] arrayPosition = drawingLine.position;
            for (int j = 0; j < pointCount; ++j)
            {
                // Cells share their boundaries: a point exactly on xRange[k+1] matches column k
                // and then column k+1 in the same loop, and both are appended.
                for (int k = 0; k < gridSize; ++k)
                {
                    //x
                    if (lineGridX != k && arrayPosition[j].x >= xRange[k] && arrayPosition[j].x <= xRange[k + 1])
                    {
                        if (lineGridX == -1)
                        {
                            lineGrid.horizontal += k;
                        }
                        else
                        {
                            // Only one of the two loops runs. Together they fill skipped cells so
                            // that neighbouring digits differ by one: moving from column 2 to 5
                            // appends 3, 4, 5, and moving from 5 to 2 appends 4, 3, 2.
                            for (int m = lineGridX + 1; m <= k; ++m)
                            {
                                lineGrid.horizontal += m;
                            }
                            for (int m = lineGridX - 1; m >= k; --m)
                            {
                                lineGrid.horizontal += m;
                            }
                        }
                        lineGridX = k;
                    }
                    //y
                    else if (lineGridY != k && arrayPosition[j].y >= yRange[k + 1] && arrayPosition[j].y <= yRange[k])
                    {
                        if (lineGridY == -1)
                        {
                            lineGrid.vertical += k;
                        }
                        else
                        {
                            for (int m = lineGridY + 1; m <= k; ++m)
                            {
                                lineGrid.vertical += m;
                            }
                            for (int m = lineGridY - 1; m >= k; --m)
                            {
                                lineGrid.vertical += m;
                            }
                        }
                        lineGridY = k;
                    }
                }
            }
        }
        return lineGrid;
    }

    /// <summary>
    /// Returns the length of the longest common subsequence of the two strings, built in a table
    /// with no padding row: in the first row and column, a cell is 1 once any match has been seen.
    /// Example: "0123" and "0213" give 3. Returns -1 when either string is empty.
    /// </summary>
    int compare_str(string grid, string skillKey)
    {
        int[,] comKey = new int[grid.Length, skillKey.Length];

        for (int i = 0; i < grid.Length; ++i)
        {
            for (int j = 0; j < skillKey.Length; ++j)
            {
                if (i == 0 || j == 0)
                {
                    if (grid[i] == skillKey[j])
                        comKey[i, j] = 1;
                    else
                        comKey[i, j] = i > 0 ? comKey[i - 1, j] : j > 0 ? comKey[i, j - 1] : 0;
                }

                else if (grid[i] == skillKey[j])
                {
                    comKey[i, j] = comKey[i - 1, j - 1] + 1;
                }
                else if (comKey[i, j - 1] > comKey[i - 1, j])
                {
                    comKey[i, j] = comKey[i, j - 1];
                }
                else
                {
                    comKey[i, j] = comKey[i - 1, j];
                }
            }
        }
        if (grid.Length == 0 || skillKey.Length == 0)
            return -1;

        return comKey[grid.Length - 1, skillKey.Length - 1];
    }

    /// <summary>
    /// Adds the column and row match lengths; an empty string contributes -1.
    /// </summary>
    int compare_grid(Grid grid, Grid skillKey)
    {
        int xLen = compare_str(grid.horizontal, skillKey.horizontal);
        int yLen = compare_str(grid.vertical, skillKey.vertical);

        return xLen + yLen;
    }

    Fenvevo.SkillType check_type()
    {
        Grid myGrid = cutting_grid();
        Fenvevo.SkillType type = Fenvevo.SkillType.nothing;
        float maxSimilarRate = 0.0f;

        for (int i = 0; i < keyCount; ++i)
        {
            //相似率
            float grid_grid = (float)compare_grid(myGrid, skillKey[i]) / (myGrid.horizontal.Length + myGrid.vertical.Length);
            float grid_key  = (float)compare_grid(myGrid, skillKey[i]) / (skillKey[i].horizontal.Length + skillKey[i].vertical.Length);

            //如果符合大於等於相似率特定數字，判別筆畫，取得法術type
            if (grid_grid >= similarRate1 && grid_key >= similarRate2 && lineCount == keyLineCount[i] && grid_grid+grid_key > maxSimilarRate)
            {
                type = keyType[i];
                maxSimilarRate = grid_grid + grid_key;
            }
        }

        // The spell is cast here, so every call that finds a match triggers the skill.
        if (type != Fenvevo.SkillType.nothing)
            PlayerController.getInstance().SpellUltraSkill(type);
        
        return type;
    }

    /// <summary>
    /// Destroys every stroke object and empties the array, so the next stroke starts again at index
    /// 0.
    /// </summary>
    void delete_line()
    {
        for (int i = 0; i < lineCount; ++i)
        {
            arrayLine[i].GetComponent<DrawingLine>().killSelf();
        }
        lineCount = 0;
        System.Array.Resize<GameObject>(ref arrayLine, lineCount);
    }

    public void start_drawing()
    {
        // Ignored while a window is open, so the timer is not restarted.
        if (startDrawing == true)
            return;

        startDrawing = true;
        time = Time.realtimeSinceStartup;
    }
}
