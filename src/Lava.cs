using UnityEngine;

/// <summary>
/// Notes a Player-tagged object that touches it (target, inLava) until it leaves.
/// </summary>
public class Lava : MonoBehaviour
{
    public Collision target;
    public bool inLava;
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            target = col;
            inLava = true;
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            inLava = false;
        }
    }
}
