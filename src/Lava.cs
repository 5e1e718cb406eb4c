using UnityEngine;

/// <summary>
/// Filters contacts to Player-tagged objects, but applies no effect yet.
/// </summary>
public class Lava : MonoBehaviour
{
    public Collision target;
    public bool inLava;
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
        }
    }
}
