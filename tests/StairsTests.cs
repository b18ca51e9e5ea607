/*
 * Wires a Stairs component to its three colliders, two ColliderControl triggers and two sprites
 * through Host.Set, then drives it by sending trigger messages. The area is open when the stair
 * and back colliders are on, the back floor is off and the sprites are in the Ground and Shelter
 * layers. It is closed in the reverse state, with both sprites in Character.
 */
using UnityEngine;
using Xunit;

public class StairsTests : SceneTest
{
    readonly Stairs stairs;
    readonly Collider2D backFloor, stair, back;
    readonly ColliderControl leftTrigger;

    public StairsTests()
    {
        stairs = Make<Stairs>("Stairs");
        backFloor = Make<Collider2D>("Back Floor");
        stair = Make<Collider2D>("Stair");
        back = Make<Collider2D>("Back");
        leftTrigger = Make<ColliderControl>("Left Trigger", typeof(Collider2D));
        Host.Set(stairs, "backFloorCollider", backFloor);
        Host.Set(stairs, "stairCollider", stair);
        Host.Set(stairs, "backCollider", back);
        Host.Set(stairs, "leftTrigger", leftTrigger);
        Host.Set(stairs, "rightTrigger", Make<ColliderControl>("Right Trigger", typeof(Collider2D)));
        Host.Set(stairs, "goUpRate", 0.5f);
        stairs.upDir = new Vector2(1, 0);
        stairs.stairSprite = Make<SpriteRenderer>("Stair Sprite");
        stairs.downSideSprite = Make<SpriteRenderer>("Down Side Sprite");
    }

    /// <summary>
    /// The message goes to the left trigger and passes the stair collider as the collider touching
    /// it.
    /// </summary>
    void Touch(string message) => leftTrigger.gameObject.SendMessage(message, stair);

    void AssertArea(bool open)
    {
        Assert.Equal(open, stair.enabled);
        Assert.Equal(!open, backFloor.enabled);
        Assert.Equal(open, back.enabled);
        Assert.Equal(open ? "Ground" : "Character", stairs.stairSprite.sortingLayerName);
        Assert.Equal(open ? "Shelter" : "Character", stairs.downSideSprite.sortingLayerName);
    }

    [Fact]
    public void ATouchedEdgeOpensTheAreaAndItClosesOnceNothingTouchesOrStays()
    {
        Touch("OnTriggerEnter2D");
        Host.Frame(0.1f);
        AssertArea(open: true);

        Touch("OnTriggerExit2D");
        // The back floor staying inside the stairs' own trigger keeps the area open even though
        // the edge was left.
        stairs.gameObject.SendMessage("OnTriggerStay2D", backFloor);
        Host.Frame(0.1f);
        Assert.True(stair.enabled);

        stairs.gameObject.SendMessage("OnTriggerExit2D", backFloor);
        Host.Frame(0.1f);
        AssertArea(open: false);
    }

    [Fact]
    public void ALoneStairNeverSwitches()
    {
        stairs.isStairLonely = true;
        Touch("OnTriggerEnter2D");
        Host.Frame(0.1f);
        Assert.True(backFloor.enabled);
        // A lonely stair never changes its colliders or writes sorting layers, so those stay null.
        Assert.Null(stairs.stairSprite.sortingLayerName);

        Touch("OnTriggerExit2D");
        Host.Frame(0.1f);
        Assert.True(back.enabled);
        Assert.Null(stairs.downSideSprite.sortingLayerName);
    }

    [Fact]
    public void AGroundAreaStayingIsLiftedByItsVelocityTimesUpDirTimesGoUpRate()
    {
        Rigidbody2D player = Make<Rigidbody2D>("Player");
        player.velocity = new Vector2(2, 7);
        Collider2D groundArea = Make<Collider2D>("Ground Area");
        groundArea.transform.parent = player.transform;
        Host.Frame(0.1f);

        stairs.gameObject.SendMessage("OnTriggerStay2D", groundArea);
        // Velocity (2, 7) against upDir (1, 0) leaves 2, and goUpRate 0.5 halves that to the 1
        // unit the player rises in y. The collider is a child of the body, and the body's
        // transform is what moves.
        Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
    }
}
