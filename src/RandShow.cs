using UnityEngine;

public class RandShow : MonoBehaviour {

    public int count;
    Animator animator;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        // Random.Range with ints excludes the upper bound, so Rand lies in 0..count-1.
        animator.SetInteger("Rand",Random.Range(0,count));
        animator.SetTrigger("Start");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Invoked by name, not from this class.
    /// </summary>
    void Killself()
    {
        Destroy(gameObject);
    }
}
