using UnityEngine;

/// <summary>
/// Marks whether a player's ball is the one this machine controls.
/// </summary>
public class BallControl : MonoBehaviour
{
    public bool isLocal;
}
