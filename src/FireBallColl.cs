/*
 * Handles a fireball's particle hits. After a 1.5 s arming delay set by a coroutine started in
 * Start, a hit on another fireball or on a Player-tagged object stops the parent's particle
 * systems except the one named "explosion", plays that one, zeroes the parent Rigidbody's velocity
 * and destroys the parent after 0.8 s. Player hits also deal 10 damage credited to Dispatch and
 * push the target if it is locally controlled. The die flag lets each fireball react at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBallColl : MonoBehaviour
{
    private GameObject Target;
    public List<ParticleCollisionEvent> collisionEvents;
    /// <summary>
    /// Set on the first reaction and checked by both branches, so later collisions are ignored and
    /// a fireball-on-fireball hit skips the player branch in the same call.
    /// </summary>
    private bool die;
    public GameObject Dispatch;
    private ParticleSystem ps;

    /// <summary>
    /// Stays false for the first 1.5 s, blocking fireball-on-fireball hits and hits on Dispatch so
    /// a fresh shot does not blow up on its shooter.
    /// </summary>
    private bool born;

    public GameObject LastShield;
    private List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();

    private MainManager mm;
    private void Start()
    {
        collisionEvents = new List<ParticleCollisionEvent>();
        die = false;
        ps = GetComponent<ParticleSystem>();
        born = false;
        StartCoroutine(BornPhase());
        // mm comes from the main camera; its Fireball and FireballExp sources play the launch and
        // fireball-collision explosion sounds.
        mm = Camera.main.GetComponent<MainManager>();
        mm.Fireball.Play();
    }
    IEnumerator BornPhase()
    {
        yield return new WaitForSeconds(1.5f);
        born = true;
    }
    // Update is called once per frame
    public void Update()
    {
    }
    void OnParticleCollision(GameObject other)
    {
        // Another fireball is recognised by its first child being tagged "Fireball"; the last
        // check keeps a fireball from reacting to its own object.
        if (other.transform.childCount > 0 && other.transform.GetChild(0).tag == "Fireball" && !die && other.transform.GetChild(0).gameObject != gameObject)
        {
            if (!born)
                return;
            ParticleSystem.CollisionModule collision = GetComponent<ParticleSystem>().collision;
            GetComponent<ParticleSystem>().GetCollisionEvents(other, collisionEvents);
            GetComponentInParent<Rigidbody>().velocity = Vector3.zero;


            ParticleSystem[] ps = transform.parent.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem p in ps)
            {
                if (p.gameObject.name == "explosion")
                {
                    // The isPlaying check starts the explosion and the delayed Destroy only once
                    // per pass.
                    if (!p.isPlaying)
                    {
                        p.Play();
                        mm.FireballExp.Play();
                        Destroy(gameObject.transform.parent.gameObject, 0.8f);
                    }
                }
                else
                {
                    p.Stop();
                }
            }

            transform.parent.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            die = true;
            collision.enabled = false;


        }
        if (other.tag == "Player" && !die)
        {
            // Other players are hit at once; only Dispatch is spared during the arming delay.
            if (!born && other == Dispatch)
                return;
            Target = other;
            ParticleSystem.CollisionModule collision = GetComponent<ParticleSystem>().collision;
            GetComponent<ParticleSystem>().GetCollisionEvents(other, collisionEvents);
            if (Target.GetComponent<Health>())
            {
                Target.GetComponent<Health>().Damage(10, Dispatch);
            }
            // The first collision event's intersection point becomes the explosion centre.
            FireBall(collisionEvents[0].intersection);
            GetComponentInParent<Rigidbody>().velocity = Vector3.zero;



            ParticleSystem[] ps = transform.parent.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem p in ps)
            {
                if (p.gameObject.name == "explosion")
                {
                    if(!p.isPlaying)
                    {
                        p.Play();
                        Destroy(gameObject.transform.parent.gameObject, 0.8f);
                    }
                }
                else
                {
                    p.Stop();
                }
            }

            transform.parent.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            die = true;
            collision.enabled = false;
            
            
        }
    }
    public void FireBall(Vector3 ExpPos)
    {
        // Only targets whose BallControl.isLocal is true are pushed: force 1097, radius 6, no
        // upward modifier.
        if (Target.GetComponent<BallControl>().isLocal)
            Target.GetComponent<Rigidbody>().AddExplosionForce(1097, ExpPos, 6, 0, ForceMode.Force);
        
    }


}
