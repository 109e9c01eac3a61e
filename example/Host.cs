// The engine's part: lays out the scenes, sends the scripts the engine's messages, reads commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Prints the menu's state, then answers one command per line until input ends or
    /// Application.quit is set.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Lay("Scene_0"));
        while (!Application.quit && Console.ReadLine() is string line)
            Console.WriteLine(Run(line));
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    // Lays the level out, sends Start to all and returns the state.
    public static string Lay(string level)
    {
        // LoadLevel swaps in a fresh scene list, so it must come first, or the objects below would
        // join the old level.
        Application.LoadLevel(level);
        if (level == "Scene_0")
        {
            var sfx = Sound("sfx");
            var music = Sound("menu_sound");
            foreach (var name in new[] { "NewGame", "Quit" })
            {
                var menu = new GameObject(name).AddComponent<Menu>();
                (menu.new_game, menu.sfx, menu.menu_sound) = (name == "NewGame", sfx, music);
            }
        }
        else
        {
            new GameObject("Driver").transform.position = new Vector3(2, 1, 5);
            foreach (var name in "Sphere mela limone mirtillo avocado".Split(' '))
                new GameObject(name);
            for (int i = 1; i <= 13; i++)
                new GameObject("AreaLight_" + i).AddComponent<Light>();
            // Each starts as a trigger; State prints solid for a box collider only once its
            // isTrigger turns false.
            foreach (var name in ("ChangeDirection_1 ChangeDirection_2 RedDoor GreenDoor YellowDoor BlueDoor "
                                  + "Zone-Red Zone-Green Zone-Yellow Zone-Blue Exit").Split(' '))
                new GameObject(name).AddComponent<BoxCollider>().isTrigger = true;
            GameObject.Find("Exit").AddComponent<ReturnToMenu>();
            var player = new GameObject("Player", "Player");
            // A CharacterController is a Collider but not a BoxCollider, so it is what Run hands
            // to trigger objects, and it never shows as solid.
            player.AddComponent<CharacterController>();
            var script = player.AddComponent<Movimento>();
            (script.appleSound, script.lemonSound, script.blueberrySound, script.avocadoSound) =
                (Sound("appleSound"), Sound("lemonSound"), Sound("blueberrySound"), Sound("avocadoSound"));
            var camera = new GameObject("MainCamera", "MainCamera");
            camera.transform.position = new Vector3(0, 0, -8);
            camera.AddComponent<CharacterController>();
            camera.AddComponent<Movimento>();
        }
        // A copy is walked, so objects made during Start don't disturb the loop; they get no Start
        // themselves.
        foreach (var o in GameObject.scene.ToArray())
            o.SendMessage("Start");
        return State(level, GameObject.scene);
    }

    // Runs a command line; returns the state, or a one-line answer.
    public static string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Taken before the command runs: a command that loads a level swaps GameObject.scene, and
        // the first state printed is then the old level as it ended.
        var (level, objects) = (Application.loadedLevelName, GameObject.scene);
        var o = w.Length == 2 ? GameObject.Find(w[1]) : null;
        // key needs exactly three words and every other verb two; any other count gives an empty
        // verb and so unknown command, e.g. "click" alone.
        var verb = w.Length == (w.FirstOrDefault() == "key" ? 3 : 2) ? w[0] : "";
        if (o == null && verb is "hover" or "leave" or "click" or "trigger")
            return w[1] + " is not in the scene";
        switch (verb)
        {
            case "hover": o.SendMessage("OnMouseEnter"); break;
            case "leave": o.SendMessage("OnMouseExit"); break;
            case "click": o.SendMessage("OnMouseUp"); break;
            // Invariant culture reads 0.5 the same under any locale; a value that doesn't parse
            // falls to unknown command.
            case "key" when float.TryParse(w[2], CultureInfo.InvariantCulture, out var value):
                Input.values[w[1]] = value;
                break;
            case "frames" when int.TryParse(w[1], out var n):
                // Each frame is a fixed 0.02 s, so "frames 50" is one simulated second; every
                // frame sends Update to a fresh copy of the scene, and a count of zero or less
                // runs none.
                for (Time.deltaTime = 0.02f; n > 0; n--)
                    foreach (var g in GameObject.scene.ToArray())
                        g.SendMessage("Update");
                break;
            // An object without a collider falls to unknown command. The player hears first, with
            // the object's collider, then the object, with the player's CharacterController.
            case "trigger" when o.GetComponent<Collider>() is Collider c:
                if (!c.isTrigger)
                    return w[1] + " is solid";
                var player = GameObject.Find("Player");
                player.SendMessage("OnTriggerEnter", c);
                o.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
                break;
            default: return "unknown command: " + line;
        }
        var state = State(level, objects);
        // A command that loaded a level gets that level's laid-out state, with Start already sent,
        // after the old one.
        if (level != Application.loadedLevelName)
            state += "\n" + Lay(Application.loadedLevelName);
        return Application.quit ? state + "\napplication quit" : state;
    }

    // The level, then each object that isn't plain.
    static string State(string level, List<GameObject> objects)
    {
        var s = "level " + level;
        foreach (var o in objects)
        {
            var t = o.transform;
            var p = new List<string>();
            if (!o.activeSelf) p.Add("hidden");
            if (t.position != Vector3.zero) p.Add("at " + t.position);
            // Facing is the rotation applied to forward (0, 0, 1), shown only for objects with
            // Movimento.
            if (o.GetComponent<Movimento>() != null) p.Add("facing " + t.TransformDirection(new Vector3(0, 0, 1)));
            if (t.localScale != Vector3.one) p.Add("scale " + t.localScale);
            if (o.GetComponent<Light>() is { color: var c } && c != default) p.Add("light " + c);
            if (o.GetComponent<BoxCollider>() is { isTrigger: false }) p.Add("solid");
            if (o.GetComponent<AudioSource>() is { isPlaying: true }) p.Add("playing");
            if (p.Count > 0) s += $"\n{o.name}: {string.Join(", ", p)}";
        }
        return s;
    }
}
