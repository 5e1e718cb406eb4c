/*
 * These xUnit tests drive Program's builders and Hit through the stub Engine and check sound,
 * particle, health, push and lava flags. The clock and scene are static and are never reset, so
 * time builds up across tests, and each test reasons only in steps relative to its own objects.
 */
using UnityEngine;
using Xunit;
using static Program;

// Engine state is static: one class, the camera made before any Step.
public class Tests
{
    static readonly MainManager mm;

    static Tests() => mm = MainCamera();

    /// <summary>
    /// Child 0 is the flame and child 1 is the explosion, as Program.Fireball builds them.
    /// </summary>
    static ParticleSystem System(GameObject fireball, int child) => fireball.transform.GetChild(child).GetComponent<ParticleSystem>();

    [Fact]
    public void LaunchPlaysTheSound()
    {
        // A fresh AudioSource starts with isPlaying false, so a flag left true by another test
        // sharing mm cannot satisfy the assertion.
        mm.Fireball = mm.gameObject.AddComponent<AudioSource>();
        // A null shooter gives Dispatch no player.
        Fireball(null);
        Engine.Step(0.1f);
        Assert.True(mm.Fireball.isPlaying);
    }

    [Fact]
    public void FireballsMeetOnlyOnceBorn()
    {
        GameObject shot = Fireball(null), other = Fireball(null);
        Engine.Step(0.1f);
        // At 0.1 seconds after creation, the test expects no explosion.
        Hit(shot, other);
        Assert.False(System(shot, 1).isPlaying);
        // After this step the shot is 1.6 seconds old.
        Engine.Step(1.5f);
        Hit(shot, other);
        Assert.True(System(shot, 1).isPlaying && mm.FireballExp.isPlaying);
        // The flame is expected to be stopped with its collision module disabled.
        Assert.False(System(shot, 0).isPlaying || System(shot, 0).collision.enabled);
        // The shot is expected to be gone 2.5 seconds after creation.
        Engine.Step(0.9f);
        Assert.DoesNotContain(shot, Engine.scene);
    }

    [Fact]
    public void HitSparesTheUnbornShotsShooterAndPushesOnlyTheLocalBall()
    {
        GameObject local = Player("local", true), remote = Player("remote", false);
        GameObject shot = Fireball(local), second = Fireball(local);
        Engine.Step(0.1f);
        // This hits the shooter, and the shot is still young.
        Hit(shot, local);
        Hit(second, remote);
        // The remote player loses 10, but its push stays 0 because it is not the local ball.
        Assert.Equal((100, 90, 0f), (local.GetComponent<Health>().health, remote.GetComponent<Health>().health, remote.GetComponent<Rigidbody>().explosionForce));
        Engine.Step(1.5f);
        Hit(shot, local);
        // 1097 is the stub Rigidbody's running sum of force arguments.
        Assert.Equal((90, 1097f), (local.GetComponent<Health>().health, local.GetComponent<Rigidbody>().explosionForce));
        Engine.Step(0.9f);
        Assert.DoesNotContain(shot, Engine.scene);
    }

    [Fact]
    public void LavaNotesOnlyAPlayerUntilItLeaves()
    {
        GameObject lava = new GameObject("lava");
        Lava notes = lava.AddComponent<Lava>();
        Collision player = new Collision { gameObject = Player("player", false) };
        // The lava collides with itself, which is not a player.
        lava.SendMessage("OnCollisionEnter", new Collision { gameObject = lava });
        Assert.False(notes.inLava);
        lava.SendMessage("OnCollisionEnter", player);
        // target is expected to be the same Collision instance that was sent.
        Assert.True(notes.inLava && notes.target == player);
        lava.SendMessage("OnCollisionExit", player);
        Assert.False(notes.inLava);
    }
}
