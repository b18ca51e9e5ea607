/*
 * Draws glyphs with the mouse against the boot scene's handwriting controller and checks which
 * skill trigger reaches the player animator. The constructor runs one frame and calls
 * start_drawing, so every test starts with drawing on. Each stroke is a child of the controller,
 * which Strokes counts.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class HandwritingTests : SceneTest
{
    readonly HandwritingContorler handwriting;
    readonly Animator player;

    public HandwritingTests()
    {
        BootScene.Build();
        handwriting = UnityEngine.Object.FindObjectOfType<HandwritingContorler>();
        player = PlayerController.getInstance().animator;
        Host.Frame(0.02f);
        handwriting.start_drawing();
    }

    /// <summary>Presses, moves the mouse through the screen points (x, y pairs) one step a frame, then releases.</summary>
    static void Stroke(params float[] points)
    {
        Input.mouseDown = true;
        // Each pair of neighbouring points forms one segment of 51 steps at 0.02 s, about 1.02 s
        // per segment, and then one release frame follows.
        for (int c = 0; c + 3 < points.Length; c += 2)
            for (int i = 0; i <= 50; i++)
            {
                Input.mousePosition = new Vector3(Mathf.Lerp(points[c], points[c + 2], i / 50f), Mathf.Lerp(points[c + 1], points[c + 3], i / 50f), 0);
                Host.Frame(0.02f);
            }
        Input.mouseDown = false;
        Host.Frame(0.02f);
    }

    int Strokes => handwriting.transform.childCount;

    [Fact]
    public void AGlyphThatFitsAKeyCastsItsSkillAndClearsTheStrokes()
    {
        // Key 1: across the grid from cell 3 to 0, to 8, back to 5, top to bottom.
        Stroke(350, 900, 0, 703.125f, 900, 196.875f, 550, 0);

        Assert.Equal("lightning", player.trigger);
        Assert.Equal(0, Strokes);
        Assert.False(handwriting.startDrawing);
    }

    [Fact]
    public void StrokesThatFitNoKeyStayAndJoinTheGlyphUpToTheEighthKey()
    {
        // With both rates at 0.95, the two diagonals alone fit no key, so they stay as strokes and
        // the glyph keeps growing.
        handwriting.similarRate1 = handwriting.similarRate2 = 0.95f;
        Stroke(150, 890, 750, 10);
        Assert.Equal(1, Strokes);
        Stroke(750, 890, 150, 10);
        Assert.Equal(2, Strokes);
        Assert.Null(player.trigger);

        // Only the eighth key has these three strokes in this order.
        Stroke(0, 450, 900, 450);
        Assert.Equal("ice", player.trigger);
        Assert.Equal(0, Strokes);
    }

    [Fact]
    public void PastDrawingTimeDrawingStopsAndTheStrokesAreDestroyed()
    {
        Stroke(100, 100, 400, 100);
        // One stroke plus 3.5 s of frames is still within the drawing time. The next 0.5 s passes
        // it, which stops drawing and destroys the stroke.
        Host.Frame(0.5f, 7);
        Assert.True(handwriting.startDrawing);
        Assert.Equal(1, Strokes);

        Host.Frame(0.5f);
        Assert.False(handwriting.startDrawing);
        Assert.Equal(0, Strokes);
    }

    [Fact]
    public void CompareStrIsTheLongestCommonSubsequenceOrMinusOneForAnEmptyString()
    {
        MethodInfo compare = typeof(HandwritingContorler).GetMethod("compare_str", BindingFlags.Instance | BindingFlags.NonPublic);
        // "0123" and "0213" share "023", a longest common subsequence of length 3. compare_str is
        // private, so the test reaches it by reflection.
        Assert.Equal(3, compare.Invoke(handwriting, new object[] { "0123", "0213" }));
        Assert.Equal(-1, compare.Invoke(handwriting, new object[] { "", "0213" }));
    }
}
