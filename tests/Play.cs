using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a scene as the start does, on fresh saved data and normal time.</summary>
static class Play
{
    public static void Open(string scene)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Open(scene);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
            .SelectMany(t => t.GetComponentsInChildren<T>(true)).First(c => c.name == name);
    }

    public static string Text(string name) { return Find<Text>(name).text; }

    public static bool Shown(string dialog) { return Host.Screen().Contains("dialog: " + dialog); }
}
