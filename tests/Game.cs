using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes and looks into them.</summary>
static class Game
{
    /// <summary>Level 0 after its first frame, with no saved settings but the sound.</summary>
    public static PlayerControl Level()
    {
        PlayerPrefs.DeleteAll();
        Host.Start("Play 0");
        Engine.Step();
        return PlayerControl.Instance;
    }

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public static T Find<T>(string name) where T : class => Find(name)?.GetComponent<T>();

    /// <summary>Runs frames until done, at most 500; returns how many ran.</summary>
    public static int Until(Func<bool> done)
    {
        int frames = 0;
        for (; !done() && frames < 500; frames++) Engine.Step();
        return frames;
    }

    public static Rigidbody2D Body(this Component c) => c.GetComponent<Rigidbody2D>();

    /// <summary>Puts the player on the ground at x, with the camera rig and camera beside it.</summary>
    public static void Teleport(float x)
    {
        PlayerControl.Instance.transform.position = new Vector3(x, -1.25f);
        CameraControl.Instance.transform.position = new Vector3(x + 0.5f, 0);
        Camera.main.transform.position = CameraControl.Instance.chil.position;
    }
}
