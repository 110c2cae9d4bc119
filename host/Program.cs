// The host: does Unity's part for the game's scripts. It loads the "loading" scene, then reads commands
// from standard input, one a line, and quits at their end (PlayerPrefs saved for the next start).
//   dotnet run --project host -- [--server URL] [--local]
using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Feeds each input line to Run and prints any non-empty result; a quit line or the end of
    /// input both end with Engine.Quit called through Run.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != "") Console.WriteLine(output);
            // Tested after Run, so the quit line is carried out before returning.
            if (line.Trim() == "quit") return;
        }
        Run("quit");
    }

    /// <summary>Reads the options and loads the first scene.</summary>
    public static void Start(params string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            // TrimEnd drops every trailing slash before one is added, so a URL given with or
            // without trailing slashes ends in exactly one, ready for NetMgr to append api names;
            // a trailing --server with no value after it is ignored.
            if (args[i] == "--server" && i + 1 < args.Length) NetMgr.ServerUrl = args[++i].TrimEnd('/') + "/";
            if (args[i] == "--local") SyGameDataMgr.isLocal = true;
        }
        // Options are set before the first scene loads, so its scripts already see them.
        Engine.Start("loading");
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // With empty entries dropped, repeated spaces are harmless and a blank line prints
        // nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "wait":
                // Seconds become a rounded count of ticks: if TimeStep were 0.02, "wait 1" would
                // run 50 ticks and "wait 0.001" none; the invariant culture parses "0.5" alike
                // everywhere.
                int frames = (int)Math.Round(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.TimeStep);
                for (int i = 0; i < frames; i++) Engine.Tick();
                return "";
            case "click":
                GameObject target = GameObject.Find(w[1]);
                // A Button takes precedence over a Toggle on one object, and a Toggle is only
                // switched on.
                Button button = target?.GetComponent<Button>();
                Toggle toggle = target?.GetComponent<Toggle>();
                if (button != null) button.onClick.Invoke();
                else if (toggle != null) toggle.isOn = true;
                else return "no button at " + w[1];
                return "";
            case "drag":
                return Drag(GameObject.Find(w[1]), GameObject.Find(w[2]));
            case "contact":
            case "stay":
            case "leave":
                return Contact(w[0], GameObject.Find(w[1]), GameObject.Find(w[2]));
            case "pause":
                Engine.Pause(true);
                return "";
            case "resume":
                Engine.Pause(false);
                return "";
            case "quit":
                Engine.Quit();
                return "";
            case "screen":
                return Screen();
        }
        return "unknown command: " + w[0];
    }

    static string Drag(GameObject from, GameObject to)
    {
        // The from object's first child is the item in that box; it gets begin, drag and end in
        // that order, all with one event positioned at the to object.
        if (from == null || to == null || from.transform.childCount == 0) return "nothing to drag";
        GameObject item = from.transform.GetChild(0).gameObject;
        PointerEventData data = new PointerEventData { position = to.transform.position };
        item.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
        item.GetComponent<IDragHandler>()?.OnDrag(data);
        item.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
        return "";
    }

    /// <summary>The 2D contact messages Unity's physics sends both objects; trigger ones when either is a trigger.</summary>
    static string Contact(string phase, GameObject a, GameObject b)
    {
        if (a == null || b == null) return "no such object";
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        string suffix = phase == "contact" ? "Enter2D" : phase == "stay" ? "Stay2D" : "Exit2D";
        // A trigger on either side makes both get trigger messages, each with the other's
        // collider, null when that object has none.
        if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
        {
            a.SendMessage("OnTrigger" + suffix, cb);
            b.SendMessage("OnTrigger" + suffix, ca);
        }
        else
        {
            a.SendMessage("OnCollision" + suffix, new Collision2D(b));
            b.SendMessage("OnCollision" + suffix, new Collision2D(a));
        }
        return "";
    }

    /// <summary>Each active object with its text and sprite, then the GUI labels.</summary>
    static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots()) Print(root.transform, 0, sb);
        foreach (string label in Engine.GuiLabels) sb.AppendLine("[gui] " + label);
        return sb.ToString().TrimEnd();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object is skipped along with all its children, since recursion stops here.
        if (!t.gameObject.activeSelf) return;
        sb.Append(new string(' ', depth * 2)).Append(t.name);
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        // Newlines become " | " so each object stays on one line, e.g. Title "Lv | 3" [ball];
        // empty text and missing sprites add nothing.
        if (text != null && text.text != "") sb.Append(" \"").Append(text.text.Replace("\n", " | ")).Append('"');
        if (image != null && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']');
        sb.AppendLine();
        foreach (Transform child in t) Print(child, depth + 1, sb);
    }
}
