using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scene and runs it; positions are Level1's config positions plus its offset.
/// </summary>
static class Play
{
    public static readonly Vector2 Offset = new Vector2(4, 3);

    public static void Start(LevelConfig chosen = null)
    {
        GameManager.Instance.LoadedLevel = chosen ?? ScriptableObject.CreateInstance<LevelConfig>();
        Program.LoadScene();
        Engine.Frame(Program.FrameTime);
    }

    public static Vector2 Cell(float x, float y) { return new Vector2(x, y) + Offset; }

    public static void Seconds(float seconds) { Until(() => false, seconds, false); }

    /// <summary>
    /// Runs frames until done holds, at most for the given seconds; returns the time it held.
    /// </summary>
    public static float Until(Func<bool> done, float seconds = 10f, bool mustHold = true)
    {
        for (float end = Time.time + seconds; Time.time < end && !done();)
        {
            Engine.Frame(Program.FrameTime);
        }
        Assert.True(done() || !mustHold);
        return Time.time;
    }
}
