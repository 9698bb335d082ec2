// The start's host part: opens scenes, runs frames, and turns typed commands into touches, clicks and contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    static bool hooked;
    static readonly List<Component> fired = new List<Component>();
    static List<Component> flyingBefore = new List<Component>();

    public static void Open(string scene)
    {
        if (!hooked)
        {
            hooked = true;
            SceneManager.sceneLoaded += (s, mode) => Scenes.Load(s.name);
        }
        SceneManager.LoadScene(scene);
        Frames(2f / 60);
    }

    /// <summary>Runs one command and gives what changed on screen (for show, the whole screen).</summary>
    public static string Run(string command)
    {
        var before = Screen();
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1)), error = null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "wait": Frames(Number(words[1])); break;
            case "click": error = Click(rest); break;
            case "drag": Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4]))); break;
            case "hit": error = Hit(rest); break;
            case "show": return string.Join("\n", before);
            case "quit": Application.Quit(); return "";
            default: return "commands: wait S, click NAME, drag X1 Y1 X2 Y2, hit TARGET, show, quit";
        }
        var after = Screen();
        var changes = after.Except(before).Select(l => "+ " + l).Concat(before.Except(after).Select(l => "- " + l));
        return string.Join("\n", (error == null ? changes : changes.Prepend(error)));
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Frames(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Ceiling(seconds * 60 - 1e-3)); i > 0; i--)
        {
            Time.Advance(1f / 60);
            var flying = Arrows().Where(Flying).ToList();
            foreach (var arrow in flying.Except(flyingBefore))
            {
                fired.Remove(arrow);
                fired.Add(arrow);
            }
            flyingBefore = flying;
        }
    }

    static string Click(string name)
    {
        var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null) return "no active button " + name;
        button.onClick.Invoke();
        Frames(0.05f);
        return null;
    }

    static void Drag(Vector2 from, Vector2 to)
    {
        Press(TouchPhase.Began, from, true);
        for (int k = 1; k <= 5; k++) Press(TouchPhase.Moved, from + (to - from) * (k / 5f), true);
        Press(TouchPhase.Ended, to, false);
    }

    static void Press(TouchPhase phase, Vector2 at, bool held)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = at, phase = phase });
        Input.SetMouse(at, held);
        Frames(1f / 60);
    }

    static string Hit(string target)
    {
        var arrow = fired.LastOrDefault(Flying);
        if (arrow == null) return "no arrow is flying";
        var other = Target(target);
        if (other == null) return "nothing named " + target;
        var arrowCollider = arrow.GetComponent<Collider2D>();
        arrow.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        other.SendMessage("OnTriggerEnter2D", arrowCollider);
        Frames(1f / 60);
        return null;
    }

    static IEnumerable<Component> Arrows()
    {
        return Object.FindObjectsOfType<Arrow>().Cast<Component>().Concat(Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.CompareTag(TAGS.Arrow) && !r.GetComponent<Arrow>()));
    }

    static bool Flying(Component arrow)
    {
        if (!arrow || !arrow.gameObject.activeInHierarchy) return false;
        var a = arrow as Arrow;
        return a != null ? a.isShooting : !arrow.GetComponent<Rigidbody2D>().isKinematic && !Build.Get<bool>(arrow.GetComponent(Build.GameType("MapArrow")), "IsStoped");
    }

    /// <summary>The units by the names show prints: player, enemy N, A, B; the living one first where two share a name.</summary>
    public static List<(string name, BaseUnit unit)> Units()
    {
        var enemies = Object.FindObjectsOfType<AIEnemy>().ToList();
        return Object.FindObjectsOfType<BaseUnit>().Select(u => (u is AIEnemy ? "enemy " + (enemies.IndexOf((AIEnemy)u) + 1)
            : u.CompareTag(TAGS.PlayerB) ? "B" : SceneManager.GetActiveScene().name == "Multiply" ? "A" : "player", u))
            .OrderBy(p => p.Item2.IsDead).ToList();
    }

    static GameObject Target(string target)
    {
        var words = target.Split(' ');
        var unit = Units().FirstOrDefault(u => target.StartsWith(u.name + " ")).unit;
        if (unit != null)
            return unit.GetComponentsInChildren<BodyElement>(true).FirstOrDefault(b => b.BodyType.ToString() == words.Last())?.gameObject;
        if (words[0] == "item")
            return Object.FindObjectsOfType<BaseItem>().FirstOrDefault(i => i.Type.ToString() == words.Last())?.gameObject;
        string name = target.Replace(" ", "");
        return Object.FindObjectsOfType<Collider2D>().Select(c => c.gameObject).FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>What is on screen: scene, gold, time scale, texts, filling bars, dialogs, units, arrows, items, stars.</summary>
    public static List<string> Screen()
    {
        var lines = new List<string> { "scene: " + SceneManager.GetActiveScene().name, "gold: " + Game.Gold, "time scale: " + Time.timeScale };
        lines.AddRange(Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text));
        lines.AddRange(Object.FindObjectsOfType<Image>().Where(i => i.type == Image.Type.Filled && i.fillAmount < 1).Select(i => i.name + ": fill " + i.fillAmount.ToString("0.0")));
        lines.AddRange(Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.GetType().Name.EndsWith("Dialog")).Select(m => "dialog: " + m.name));
        lines.AddRange(Units().Select(u => u.name + ": health " + Build.Get<int>(u.unit, "health")));
        lines.AddRange(Object.FindObjectsOfType<MapPlayer>().Select(p => "arrows left: " + p.ArrowNumber));
        lines.AddRange(Object.FindObjectsOfType<BaseItem>().Select(i => "item " + i.Type));
        lines.AddRange(Object.FindObjectsOfType<Star>().Select(s => "star " + s.name.Substring(4)));
        lines.AddRange(Object.FindObjectsOfType<Rope>().Select(r => "rope"));
        lines.AddRange(Object.FindObjectsOfType<MapBoom>().Select(b => Build.Get<bool>(b, "isExplosed") ? "boom exploded" : "boom"));
        return lines;
    }
}
