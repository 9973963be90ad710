using System.Reflection;
using UnityEngine;

// Builds the level and plays it
public static class Level
{
    public static PlayerController Build()
    {
        // The scene and the clock are static, so each build empties the scene and restarts time at
        // zero.
        Engine.Scene.Clear();
        Time.time = 0;

        // A floor with its top at y = 0
        Box(new Vector3(0, -0.5f, 0), new Vector3(40, 1, 80));

        // The player, its head at the top of its body
        var player = Box(Vector3.up, new Vector3(1, 2, 1));
        player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        var controller = player.AddComponent<PlayerController>();
        controller.Head = Child(player, new Vector3(0, 2, 0));

        var camera = new GameObject { transform = { position = new Vector3(0, 2, -4) } };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        // A powerup, its cubes set as the engine's loader would
        var powerup = Box(new Vector3(0, 1, 3), Vector3.one);
        // As a trigger, the powerup lets the player walk in and fire OnTriggerEnter instead of
        // being pushed out.
        powerup.GetComponent<BoxCollider>().isTrigger = true;
        var script = powerup.AddComponent<Powerup>();
        // These names must match the private fields of Powerup, or GetField gives null and
        // SetValue throws.
        foreach (var cube in new[] { "OuterCube", "InnerCube" })
            typeof(Powerup).GetField(cube, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, Child(powerup, powerup.transform.position));

        // A ceiling, its bottom at y = 3, and a platform
        Box(new Vector3(0, 3.5f, 7), new Vector3(4, 1, 2));
        var platform = Box(new Vector3(0, 0.25f, 12), new Vector3(3, 0.5f, 3));
        platform.AddComponent<MovingPlatform>();
        platform.AddComponent<VelocityReader>();
        return controller;
    }

    private static GameObject Box(Vector3 position, Vector3 size)
    {
        var box = new GameObject { transform = { position = position } };
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    /// <summary>
    /// Parent is set before position, so the position setter stores the offset from the parent.
    /// </summary>
    private static Transform Child(GameObject parent, Vector3 position) => new GameObject { transform = { parent = parent.transform, position = position } }.transform;

    // Holds the axes for frames of 1/60 s, with Space pressed in the first
    public static void Play(int frames, float horizontal = 0, float vertical = 0, bool jump = false)
    {
        // The axes stay held after this call returns, until the next Play sets them.
        Input.Axes["Horizontal"] = horizontal;
        Input.Axes["Vertical"] = vertical;
        if (jump)
            Input.Pressed.Add(KeyCode.Space);
        for (int frame = 0; frame < frames; frame++)
            Engine.Frame(1 / 60f);
    }

    // Each line: <frames> <Horizontal> <Vertical> [jump]
    public static void Main()
    {
        var player = Build();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ');
            // A line with fewer than three words throws, and "jump" anywhere in the line counts as
            // a press.
            Play(int.Parse(words[0]), float.Parse(words[1]), float.Parse(words[2]), line.Contains("jump"));
            Console.WriteLine($"t={Time.time:0.00} player={player.transform.position} grounded={player.IsGrounded} jump={player.JumpVelocity} camera={Camera.main.transform.position} platform={GameObject.FindObjectOfType<MovingPlatform>().transform.position}");
        }
    }
}
