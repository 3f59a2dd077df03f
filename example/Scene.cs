using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene as Unity would load it, and the engine's calls into it: one object per script,
/// every public field wired as the inspector would, the scene values set, then Unity's callbacks.
/// </summary>
public class Scene
{
    static readonly Type[] scriptTypes =
    {
        typeof(CurrencyConventer), typeof(Click), typeof(ItemManager), typeof(GoldPerSecond), typeof(Offline),
        typeof(Gems), typeof(UpgradeManager), typeof(ButtonScript), typeof(Timer), typeof(ButtonInteractable), typeof(Ads)
    };

    static readonly string[] shownAtStart = { "level1", "trees", "clouds", "BuildingsPre", "muteButton", "item6red" };

    public readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    public Scene()
    {
        Player.NewScene();
        foreach (var type in scriptTypes)
        {
            scripts.Add((MonoBehaviour)new GameObject(type.Name).AddComponent(type));
        }
        foreach (var script in scripts)
        {
            foreach (var field in script.GetType().GetFields())
            {
                var value = Wired(field);
                if (value != null)
                {
                    field.SetValue(script, value);
                }
            }
        }
        foreach (var obj in Player.scene.Where(o => o.GetComponent<MonoBehaviour>() == null))
        {
            obj.SetActive(shownAtStart.Contains(obj.name) || obj.GetComponent<Text>() != null || obj.GetComponent<Button>() != null);
        }
        // The coin is a prefab: an asset that Click copies into the scene, not a part of it.
        var coin = Get<Click>().coin;
        Player.scene.Remove(coin);
        coin.SetActive(true);

        var item = Get<ItemManager>();
        item.cost = 5000;
        item.cost2 = 50000;
        item.cost3 = 250000;
        item.cost4 = 5000000;
        item.cost5 = 25000000;
        item.cost6 = 100000000;
        item.tickValue = 10;
        item.tickValue2 = 100;
        item.tickValue3 = 500;
        item.tickValue4 = 10000;
        item.tickValue5 = 50000;
        item.tickValue6 = 200000;
        Get<Gems>().boostTime = 60;
    }

    /// <summary>
    /// A script's field gets that script; an object's, the object named after the field (Gems' and
    /// Ads' text is the one named gemsCount), shared by every field of that name. Others stay as they are.
    /// </summary>
    object Wired(FieldInfo field)
    {
        var type = field.FieldType;
        if (scriptTypes.Contains(type))
        {
            return scripts.Find(s => s.GetType() == type);
        }
        var name = field.Name == "gemsCountText" ? "gemsCount" : field.Name;
        if (type == typeof(AudioClip))
        {
            return new AudioClip { name = name };
        }
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            return null;
        }
        var obj = Player.scene.Find(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase)) ?? new GameObject(name);
        return type == typeof(GameObject) ? obj : obj.GetComponent(type) ?? obj.AddComponent(type);
    }

    public T Get<T>()
    {
        return scripts.OfType<T>().Single();
    }

    /// <summary>Unity's start: Awake on every script, then OnApplicationPause(false), then Start.</summary>
    public void Start()
    {
        Send("Awake");
        Send("OnApplicationPause", false);
        Send("Start");
    }

    /// <summary>One frame: Update on every script, then the coroutines that are due.</summary>
    public void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Send("Update");
        Player.RunDueCoroutines();
    }

    /// <summary>Calls the callback, private or public, on every script that has it.</summary>
    public void Send(string callback, params object[] args)
    {
        foreach (var script in scripts)
        {
            script.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>A button press, "Type.Method": calls that public method, as a Button's OnClick does.</summary>
    public bool Press(string command)
    {
        var names = command.Split('.');
        var script = names.Length == 2 ? scripts.Find(s => s.GetType().Name == names[0]) : null;
        var method = script?.GetType().GetMethod(names[1], Type.EmptyTypes);
        if (method == null || method.ReturnType != typeof(void))
        {
            return false;
        }
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        return true;
    }

    /// <summary>Each active text as "name: text", then the other active objects' names.</summary>
    public string Screen()
    {
        var shown = Player.scene.Where(o => o.activeSelf && o.GetComponent<MonoBehaviour>() == null).ToList();
        var lines = shown.Select(o => o.GetComponent<Text>()).Where(t => t != null)
            .Select(t => t.gameObject.name + ": " + t.text + (t.color.Equals(default(Color)) ? "" : " " + t.color)).ToList();
        lines.Add(string.Join(", ", shown.Where(o => o.GetComponent<Text>() == null).GroupBy(o => o.name)
            .Select(g => g.Key + (g.First().GetComponent<Button>()?.interactable == false ? " (disabled)" : "")
                + (g.Count() > 1 ? " x" + g.Count() : ""))));
        return string.Join(Environment.NewLine, lines);
    }
}
