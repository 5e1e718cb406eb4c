/*
 * Builds by hand the objects a scene file would hold: a camera carrying MainManager and its two
 * AudioSources, two players, and four fireballs. It then plays the game by stepping the stub
 * Engine clock and calling Hit in place of physics, and prints health, push and sound flags. Order
 * matters because each AddComponent queues its Start call, which runs only at the next
 * Engine.Step.
 */
using UnityEngine;

// The start: builds what a scene file would hold, plays frames, sends what physics would find.
public static class Program
{
    public static MainManager MainCamera()
    {
        // Camera.main in the stub finds the camera by this tag.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        MainManager mm = camera.AddComponent<MainManager>();
        // Both sounds sit on the camera object itself and are assigned right after the MainManager
        // is added.
        mm.Fireball = camera.AddComponent<AudioSource>();
        mm.FireballExp = camera.AddComponent<AudioSource>();
        return mm;
    }

    public static GameObject Player(string name, bool isLocal)
    {
        GameObject player = new GameObject(name) { tag = "Player" };
        player.AddComponent<Rigidbody>();
        player.AddComponent<Health>();
        // isLocal is set before the first Step, so it is already in place when the queued Start
        // calls run.
        player.AddComponent<BallControl>().isLocal = isLocal;
        return player;
    }

    public static GameObject Fireball(GameObject shooter)
    {
        GameObject fireball = new GameObject("fireball");
        fireball.AddComponent<Rigidbody>();
        // The Fireball tag and FireBallColl go on this flame child, not on the root, and Dispatch
        // keeps the shooter.
        GameObject flame = new GameObject("flame") { tag = "Fireball" };
        flame.transform.SetParent(fireball.transform);
        flame.AddComponent<ParticleSystem>().Play();
        flame.AddComponent<FireBallColl>().Dispatch = shooter;
        // Child order is fixed: the flame is index 0 and the explosion is index 1, which Hit and
        // the tests' System helper depend on.
        new GameObject("explosion").AddComponent<ParticleSystem>().transform.SetParent(fireball.transform);
        return fireball;
    }

    public static void Hit(GameObject fireball, GameObject other)
    {
        // SendMessage calls OnParticleCollision by reflection on each component of the flame, with
        // other as the argument.
        fireball.transform.GetChild(0).gameObject.SendMessage("OnParticleCollision", other);
    }

    public static void Main()
    {
        MainManager mm = MainCamera();
        GameObject red = Player("red (local)", true), blue = Player("blue", false);
        GameObject[] shots = { Fireball(red), Fireball(blue), Fireball(red), Fireball(blue) };
        // Start calls were queued at time 0, so this step to 0.1 runs them all.
        Engine.Step(0.1f);
        Hit(shots[0], blue);
        Hit(shots[1], red);
        // The clock reaches 1.6 before the fireballs hit each other.
        Engine.Step(1.5f);
        Hit(shots[2], shots[3]);
        Hit(shots[3], shots[2]);
        Engine.Step(1f);
        Lava lava = new GameObject("lava").AddComponent<Lava>();
        // Lava is added after the last Step, so its queued Start never runs before this message.
        lava.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = red });
        Console.WriteLine($"lava notes a player: {lava.inLava}");
        // This counts the objects still named fireball in Engine.scene, the list the stub's
        // Destroy removes from.
        Console.WriteLine($"sounds: launch {mm.Fireball.isPlaying}, blast {mm.FireballExp.isPlaying}; fireballs left: {Engine.scene.Count(o => o.name == "fireball")}");
        foreach (GameObject player in new[] { red, blue })
            Console.WriteLine($"{player.name} hit: health {player.GetComponent<Health>().health}, push {player.GetComponent<Rigidbody>().explosionForce}");
    }
}
