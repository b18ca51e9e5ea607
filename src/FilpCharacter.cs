using UnityEngine;

/// <summary>
/// Shows left by flipping the sprite and right by unflipping; any other Face leaves it alone.
/// </summary>
public class FilpCharacter : MonoBehaviour {
	// Use this for initialization
	SpriteRenderer spriteRenderer;
	void Start () {
		spriteRenderer = GetComponentInChildren<SpriteRenderer> ();
	} 
	
	// Update is called once per frame
	void Update () {
		
		} 

		public void Filp(Fenvevo.Face f){
		if (f == Fenvevo.Face.left)
			spriteRenderer.flipX = true;
		else if (f == Fenvevo.Face.right)
			spriteRenderer.flipX = false;
	}
}
