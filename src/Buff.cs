using UnityEngine;

/// <summary>
/// A buff power: while its object exists PlayerCombat shows effect and, with instanciate set,
/// spawns thisBuff at Origin on each attack, or else shows the sword attack swordId. The object
/// lasts its time through the DestroyAfterTime beside it.
/// </summary>
public class Buff : MonoBehaviour {
    public bool instanciate;
    public GameObject thisBuff;
    public int swordId;
    public int effect;
}
