using UnityEngine;

/// <summary>
/// Screen area for casting spells; GameManager only holds it.
/// </summary>
public class CastSpellsArea_Controller : MonoBehaviour {
}
