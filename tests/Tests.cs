/*
 * Drives the level from Level.Build through whole frames with Play and checks the player, camera,
 * platform and powerup against worked positions. xUnit makes a new instance of the class for each
 * test, so the field initializer rebuilds the level every time, clearing the static scene first.
 * Keeping all tests in one class stops xUnit from running them in parallel against that shared
 * scene.
 */
using UnityEngine;
using Xunit;
using static Level;

// One class: the tests share a static scene
public class Tests
{
    private readonly PlayerController player = Build();
    private Vector3 position => player.transform.position;

    private static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f);

    [Fact]
    public void Walking()
    {
        // Thirty frames of 1/60 s reach z = 1, a walk speed of 2 units a second, so the single
        // sideways frame below moves x by 2/60.
        Play(30, vertical: 1);
        Near(new Vector3(0, 1, 1), position);
        Near(Vector3.forward, player.transform.forward);
        Play(1, horizontal: 1);
        Near(new Vector3(2 / 60f, 1, 1), position);
        Near(new Vector3(1, 0, 0), player.transform.forward);
    }

    [Fact]
    public void Jumping()
    {
        // Twice: MaxJumps presses lift it, one more does not, and it lands
        for (int round = 0; round < 2; round++)
        {
            for (int jump = 0; jump <= player.MaxJumps; jump++, Play(20))
            {
                float y = position.y;
                Play(1, jump: true);
                Assert.Equal(jump < player.MaxJumps, position.y - y > 0.08f);
            }
            Play(240);
            Assert.True(player.IsGrounded);
            Assert.Equal(1, position.y, 2);
        }

        // A long fall
        player.transform.position = new Vector3(0, 500, 0);
        Play(360);
        float top = position.y;
        Play(60);
        Assert.InRange(top - position.y, 45, 45.2f);
    }

    [Fact]
    public void HeadUnderCeiling()
    {
        player.transform.position = new Vector3(0, 1, 7);
        float highest = 0;
        for (int frame = 0; frame < 60; frame++, highest = Mathf.Max(highest, position.y))
            Play(1, jump: frame == 0);
        // highest + 1 is the top of the 2-unit-tall body, whose bottom starts at y = 0, and the
        // ceiling's bottom is at 3.
        Assert.InRange(highest + 1, 2.2f, 2.9f);
    }

    [Fact]
    public void CameraFollowing()
    {
        var camera = Camera.main.transform;
        Play(1);
        // The camera starts 1 unit from this point, so one frame must close between 1% and 10% of
        // the gap.
        Assert.InRange(Vector3.Distance(new Vector3(0, 3, -4), camera.position), 0.9f, 0.99f);
        Play(360);
        Near(new Vector3(0, 3, -4), camera.position);
        Near((position - camera.position).normalized, camera.forward);
    }

    [Fact]
    public void PlatformSwinging()
    {
        var platform = GameObject.FindObjectOfType<MovingPlatform>().transform;
        player.transform.position = new Vector3(0, 1.5f, 12);
        Play(1885);
        Near(new Vector3(0, 0.25f, 22), platform.position);
        Near(new Vector3(0, 1.5f, 22), position);
    }

    [Fact]
    public void PowerupEffect()
    {
        var powerup = GameObject.FindObjectOfType<Powerup>().transform;
        var cube = Engine.Scene.Find(g => g.transform.parent == powerup).transform;
        Play(1);
        Near(new Vector3(50, 25, 37) / 60, cube.eulerAngles);
        Play(70, vertical: 1);
        // At 2 units a second, the body's front, 0.5 ahead of its centre, reaches the powerup's
        // near face at z = 2.5 after 60 frames.
        Assert.Null(GameObject.FindObjectOfType<Powerup>());
        Assert.Equal(10, player.JumpVelocity);

        // A second pickup while the first lasts
        Engine.Scene.Add(powerup.gameObject);
        Play(60, vertical: -1);
        Play(60, vertical: 1);
        Play(480);
        Assert.Equal(10, player.JumpVelocity);
        Play(120);
        Assert.Equal(5, player.JumpVelocity);
    }
}
