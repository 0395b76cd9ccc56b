/*
 * Runs single components on bare GameObjects, advancing the frame loop directly with Frames, plus
 * one walk through the level and the spawn-point lists. The expected numbers fit frames of 0.02 s
 * each.
 */
using UnityEngine;
using Xunit;

/// <summary>The small components on the stand-in's frame loop.</summary>
public class ComponentsTests : GameTest
{
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    [Fact]
    public void SimpleControllerMovesAlongWorldAxesAtSpeed()
    {
        var go = new GameObject("c");
        // The object is turned 90°, yet it moves 3 units along both world x and z in 50 frames
        // (one second), so its turn plays no part.
        go.transform.eulerAngles = new Vector3(0, 90, 0);
        go.AddComponent<SimpleController>();
        Input.SetKey(KeyCode.UpArrow, true);
        Input.SetKey(KeyCode.RightArrow, true);
        Frames(50);
        Assert.Equal(3f, go.transform.position.z, 3);
        Assert.Equal(3f, go.transform.position.x, 3);
    }

    [Fact]
    public void WasdWalksThePlayerInItsOwnAxes()
    {
        Level();
        Run("hold w 2", "hold q 1", "hold a 1");
        Vector3 p = Go("Player").transform.position;
        // The end point is the start (0, 2, 0) plus the local move (-5, 5, 10) turned by a 75°
        // yaw.
        Vector3 expected = new Vector3(0, 2, 0) + Quaternion.Euler(0, 75, 0) * new Vector3(-5, 5, 10);
        Assert.Equal(expected.x, p.x, 3);
        Assert.Equal(expected.y, p.y, 3);
        Assert.Equal(expected.z, p.z, 3);
    }

    [Fact]
    public void MuzzleFlashFadesBySpeedAndGoesDarkUnderFiveHundredths()
    {
        var go = new GameObject("flash");
        Light light = go.AddComponent<Light>();
        go.AddComponent<MuzzleFlash>().Speed = 2;
        // Taking the start as 1 and Speed 2 per second, 10 frames give 1 − 2 × 0.2 = 0.6 and 23
        // give 0.08. The 24th would give 0.04, which is under 0.05, so the light goes to 0.
        Frames(10);
        Assert.Equal(0.6f, light.intensity, 3);
        Frames(13);
        Assert.Equal(0.08f, light.intensity, 3);
        Frames(1);
        Assert.Equal(0f, light.intensity);
    }

    [Fact]
    public void RagdollForceGivesEveryBodyBelowTheStartingVelocity()
    {
        var root = new GameObject("ragdoll");
        var child = new GameObject("arm");
        // The child's Rigidbody gets the same velocity as the root's, so the force reaches bodies
        // below the root too.
        child.transform.parent = root.transform;
        Rigidbody a = root.AddComponent<Rigidbody>(), b = child.AddComponent<Rigidbody>();
        root.AddComponent<RagdollForce>().startingVelocity = new Vector3(1, 2, 3);
        Frames(1);
        Assert.Equal(new Vector3(1, 2, 3), a.velocity);
        Assert.Equal(new Vector3(1, 2, 3), b.velocity);
    }

    /// <summary>The areas' bounds are cut to whole units, as GetCoords cuts them.</summary>
    static bool Inside(Vector3 p, Vector4 a) { return p.x >= (int)a.x && p.x <= (int)a.z && p.z >= (int)a.y && p.z <= (int)a.w; }

    [Fact]
    public void SpawnPointsLieInsideTheListedAreas()
    {
        // Fifty draws sample the random spawns; the seed set in GameTest makes each run draw the
        // same ones.
        coords.Start();
        for (int i = 0; i < 50; i++)
        {
            Vector3 p = coords.GetCoords();
            Assert.Equal(0.33f, p.y);
            Assert.Contains(coords.col, a => Inside(p, a));
            p = coords.GetPlayerCoords();
            // Player spawns lie on a narrow strip, with x from 268 to 291 and z from 207 to 209.
            Assert.InRange(p.x, 268, 291);
            Assert.InRange(p.z, 207, 209);
        }
        var enemy = new GameObject("enemy");
        coords.GetEnemyCoords(enemy);
        Vector3 e = enemy.transform.position;
        Assert.Equal(0.33f, e.y);
        Assert.Contains(coords.col, a => Inside(e, a));
    }
}
