using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one global game: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example the way the program does and plays it through its commands.
/// </summary>
static class Play
{
    public static void Load(int scene, int width = 1280, int height = 720)
    {
        Host.Reset();
        Screen.SetResolution(width, height, false);
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Host.LoadScene(scene);
        Host.Run(0.1f);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            string output = Commands.Execute(line);
            Assert.False(output.StartsWith("error"), line + ": " + output);
        }
    }

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static GameObject Obj(string name) => Commands.Find(name);

    public static T Get<T>(string name) where T : Component => Commands.Find(name).GetComponent<T>();

    public static OcerlordController Hero => GameObject.FindWithTag("Player").GetComponent<OcerlordController>();

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    /// <summary>Runs frames until the condition holds; false if it never does within the time.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }

    /// <summary>Puts a live enemy next to the hero, facing it.</summary>
    public static HealthScript Near(string name, Vector3 at)
    {
        var enemy = Get<HealthScript>(name);
        enemy.transform.position = at;
        enemy.GetComponent<UnityEngine.AI.NavMeshAgent>()?.SetDestination(at);
        return enemy;
    }
}
