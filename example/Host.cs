using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: loads the first scene, turns typed commands into held keys and button presses,
/// runs frames, and reports what happened.
/// </summary>
public static class Host
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["space"] = KeyCode.Space, ["f"] = KeyCode.F
    };
    static readonly Dictionary<EnemyControl, EnemyState> enemies = new Dictionary<EnemyControl, EnemyState>();

    public static void Start(string scene = "Loading")
    {
        Engine.Reset();
        Scenes.Register();
        // A saved setting, as the game's options would leave it.
        PlayerPrefs.SetString("sound", "On");
        Engine.Load(scene);
        enemies.Clear();
        Engine.Sounds.Clear();
    }

    /// <summary>Runs one command and returns the report; an unknown command runs nothing.</summary>
    public static string Run(string line)
    {
        string[] words = line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        bool counted = int.TryParse(words[words.Length - 1], out int n);
        if (!counted) n = 1;
        try
        {
            switch (words[0])
            {
                case "wait": break;
                case "left":
                    Need(PlayerControl.Instance).OnLeftBt();
                    Engine.Step(n);
                    PlayerControl.Instance.OutLeftBt();
                    return Report();
                case "right":
                    Need(PlayerControl.Instance).OnRightBt();
                    Engine.Step(n);
                    PlayerControl.Instance.OutRightBt();
                    return Report();
                case "jump": Need(PlayerControl.Instance).Jump(); break;
                case "fire": Need(PlayerControl.Instance).CallBullet(); break;
                case "checkpoint": Need(PlayerControl.Instance).GoToCheckPoint(); break;
                case "home": Need(UnityEngine.Object.FindObjectOfType<comingsoon>()).click(); break;
                case "rate": Need(RateGameCallColtrol.Instance).CallRate(n); n = 1; break;
                case "ad": Need(UnityEngine.Object.FindObjectOfType<ads>()).Show(); break;
                case "click": Need(AudioControl.Instance).Button(); break;
                // Stands in for the level list, which the menu's code does not hold.
                case "play":
                    PlayerPrefs.SetInt("selectlevel", n);
                    Need(LoadingControl.Instace).gameObject.SetActive(true);
                    n = 1;
                    break;
                default:
                    string[] names = words.Take(words.Length - (counted ? 1 : 0)).ToArray();
                    if (names.Length == 0 || !names.All(keys.ContainsKey)) return "unknown command: " + line + "\n";
                    foreach (string key in names) Engine.Hold(keys[key]);
                    Engine.Step(n);
                    foreach (string key in names) Engine.Release(keys[key]);
                    return Report();
            }
        }
        catch (InvalidOperationException e)
        {
            return e.Message + "\n";
        }
        Engine.Step(n);
        return Report();
    }

    static T Need<T>(T target) where T : UnityEngine.Object =>
        target != null ? target : throw new InvalidOperationException("no " + typeof(T).Name + " in this scene");

    /// <summary>
    /// The status line, then a line for each enemy whose state changed and each sound played since
    /// the last report.
    /// </summary>
    public static string Report()
    {
        var text = new StringBuilder();
        PlayerControl p = PlayerControl.Instance;
        string player = p != null
            ? $"player {(Vector2)p.transform.position} {p.playerState} hp {p.hp} bullets {p.countBl} score {p.Score}"
            : "no player";
        string coin = UIControl.Instance != null ? UIControl.Instance.txtScore.text : "-";
        string view = Camera.main != null ? Camera.main.transform.position.x.ToString("0.00") : "-";
        IEnumerable<string> open = Engine.Objects.Where(o => o.tag == "Panel" && o.activeInHierarchy).Select(o => o.name);
        text.AppendLine($"{Time.time:0.00}s {Engine.Scene} | {player} | coin {coin} | camera x {view} | open: {string.Join(", ", open)}");
        foreach (EnemyControl gone in enemies.Keys.Where(e => e == null).ToList())
        {
            text.AppendLine($"  {gone.gameObject.name} removed");
            enemies.Remove(gone);
        }
        foreach (EnemyControl enemy in Engine.Objects.Select(o => o.GetComponent<EnemyControl>()).Where(e => e != null))
        {
            if (enemies.TryGetValue(enemy, out EnemyState was) && was != enemy.enemyState)
            {
                text.AppendLine($"  {enemy.name} {was} -> {enemy.enemyState}");
            }
            enemies[enemy] = enemy.enemyState;
        }
        foreach (string sound in Engine.Sounds) text.AppendLine("  sound " + sound);
        Engine.Sounds.Clear();
        return text.ToString();
    }
}
