/*
 * Switches a stair between usable and blocked. While either side trigger is touched, the stair
 * collider and the far-side collider turn on, the floor behind turns off, and the sprites move to
 * the Ground and Shelter layers. Once neither trigger is touched and nothing stays inside, this
 * reverses. isStairLonely turns the switching off. A collider named "Ground Area" that stays
 * inside is lifted by its velocity along upDir.
 */
using UnityEngine;

public class Stairs : MonoBehaviour
{

    public Vector2 upDir;
    [SerializeField]
    private float goUpRate;
    public bool isStairLonely = false;
    [Tooltip("角色位移量")]
    public Vector3 offset;
    [Tooltip("樓梯後面地板")]
    [SerializeField]
    private Collider2D backFloorCollider;
    [Tooltip("階梯區域")]
    [SerializeField]
    private Collider2D stairCollider;
    [Tooltip("樓梯遠側")]
    [SerializeField]
    private Collider2D backCollider;
    [SerializeField]
    private ColliderControl leftTrigger;
    [SerializeField]
    private ColliderControl rightTrigger;
    public SpriteRenderer stairSprite;
    public SpriteRenderer downSideSprite;
    bool playerStay = false;
    void Start()
    {
        // The inspector value is replaced here; only offset.y is written later, so x and z stay 0.
        offset = Vector3.zero;
    }

    void Update()
    {
        if (!isStairLonely)
        {
            if (leftTrigger.touched || rightTrigger.touched)
            {
                OpenStairArea();
            }
            else if (!playerStay)
            {
                CloseStairArea();
            }
        }
    }

    private void OpenStairArea()
    {
        stairCollider.enabled = true;
        backFloorCollider.enabled = false;
        backCollider.enabled = true;
        stairSprite.sortingLayerName = "Ground";
        downSideSprite.sortingLayerName = "Shelter";
    }

    private void CloseStairArea()
    {
        stairCollider.enabled = false;
        backFloorCollider.enabled = true;
        backCollider.enabled = false;
        stairSprite.sortingLayerName = "Character";
        downSideSprite.sortingLayerName = "Character";
    }

    void OnTriggerStay2D(Collider2D other)
    {
        playerStay = true;
        if (other.name == "Ground Area")
        {
            if (upDir.x != 0)
            {
                // Example: upDir (1, 0), velocity (2, 0) and goUpRate 0.5 give a lift of 1 per
                // callback. When both parts of upDir are nonzero, both branches apply.
                offset.y = Vector2.Scale(other.GetComponentInParent<Rigidbody2D>().velocity, upDir).x * goUpRate;
                other.transform.parent.transform.position += offset;
            }
            if (upDir.y != 0)
            {
                offset.y = Vector2.Scale(other.GetComponentInParent<Rigidbody2D>().velocity, upDir).y * goUpRate;
                other.transform.parent.transform.position += offset;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any exiting collider clears the flag, and any collider that stays sets it again.
        playerStay = false;
    }
}
