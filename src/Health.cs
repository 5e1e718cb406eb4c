using UnityEngine;

/// <summary>
/// A player's health; each hit takes its damage off.
/// </summary>
public class Health : MonoBehaviour
{
    public int health = 100;

    public void Damage(int damage, GameObject attacker)
    {
        health -= damage;
    }
}
