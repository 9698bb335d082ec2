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

    /// <summary>One item of the type as the spawner makes it, the only one in play.</summary>
    public static GameObject Item(ItemType type)
    {
        foreach (var item in Object.FindObjectsOfType<BaseItem>()) item.gameObject.SetActive(false);
        var prefabs = Build.Get<System.Collections.Generic.List<GameObject>>(Object.FindObjectOfType<ItemSpawner>(), "itemPrefabs");
        return Object.Instantiate(prefabs.First(p => p.GetComponent<BaseItem>().Type == type), new Vector3(0, 1, 0), Quaternion.identity);
    }
}
