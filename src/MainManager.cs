using UnityEngine;

/// <summary>
/// Sits on the main camera and holds the game's sounds.
/// </summary>
public class MainManager : MonoBehaviour
{
    public AudioSource Fireball;
    public AudioSource FireballExp;
}
