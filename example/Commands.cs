// The example's command runner: turns typed commands into input and frames, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Reads one typed line at a time, splits it into a verb and its arguments, and either sets Engine
/// input state (keys, buttons, axes, mouse) or acts on scene objects directly, then advances the
/// simulation with Engine.Step. Most verbs fall through to one extra step after the switch so the
/// frame sees their input; wait, move and show return early and add no step of their own.
/// Exceptions never leave Run: argument errors print as "error: message", and any other exception
/// prints under its type name. The constructor must run first, because it routes Engine's log to
/// the output, registers the scenes and loads the title screen.
/// </summary>
public class Commands
{
    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        // With the invariant culture, float.Parse takes "." as the decimal point and Show prints
        // numbers the same way on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        this.output = output;
        Engine.log = output;
        Scenes.Register();
        Engine.LoadScene("MainMenu");
    }

    static void Frames(float seconds)
    {
        // Assumes 60 steps a second: 0.5 seconds rounds to 30 steps, and anything under 1/120 of a
        // second rounds to zero and steps nothing.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Step();
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so a hidden menu can't be named until the game
    /// shows it.
    /// </summary>
    static GameObject Need(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// A slot name resolves to the child that handles begin-drag, which is the icon that drag,
    /// hover and unhover act on.
    /// </summary>
    static GameObject Icon(string slot) => (Need(slot).GetComponentInChildren<IBeginDragHandler>() as Component)?.gameObject ?? throw new ArgumentException(slot + " is not a slot");

    public void Run(string line)
    {
        // Dropping empty entries lets several spaces separate words, and a blank line does
        // nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            // rest keeps a multi-word object name such as "Slime (1)" in one piece.
            string rest = string.Join(" ", w.Skip(1));
            switch (w[0])
            {
                case "wait": Frames(float.Parse(w[1])); return;
                case "key": Engine.keys.Add(w[1]); break;
                case "jump": Engine.buttons.Add("Jump"); break;
                // The typed value is scaled down by ten, so "scroll 1" sets the wheel axis to 0.1.
                case "scroll": Engine.axes["Mouse ScrollWheel"] = float.Parse(w[1]) / 10; break;
                case "look":
                    Engine.axes["Mouse X"] = float.Parse(w[1]);
                    Engine.axes["Mouse Y"] = float.Parse(w[2]);
                    break;
                case "click":
                case "hold":
                    int button = int.Parse(w[1]);
                    Engine.mouse[button] = true;
                    // click holds the button for frameTime worth of steps, and hold for the given
                    // seconds; the release is then seen by the step after the switch.
                    Frames(w[0] == "hold" ? float.Parse(w[2]) : Engine.frameTime);
                    Engine.mouse[button] = false;
                    break;
                case "move":
                    float horizontal = float.Parse(w[1]), vertical = float.Parse(w[2]);
                    // The axes are set again before every step rather than once, so "move 0 1 2"
                    // pushes forward for all 120 steps.
                    for (int i = (int)Math.Round(float.Parse(w[3]) * 60); i > 0; i--)
                    {
                        Engine.axes["Horizontal"] = horizontal;
                        Engine.axes["Vertical"] = vertical;
                        Engine.Step();
                    }
                    return;
                case "goto":
                    float distance;
                    // A trailing number counts as the distance only when a name comes before it:
                    // "goto Slimebert 3" stands 3 units off, while in "goto Slime (1)" the "(1)"
                    // fails to parse, stays in the name, and 1.5 is used.
                    if (w.Length > 2 && float.TryParse(w[^1], out distance)) rest = string.Join(" ", w[1..^1]);
                    else distance = 1.5f;
                    Transform target = Need(rest).transform, grog = Need("Grog").transform;
                    Vector3 ahead = target.forward;
                    ahead.y = 0;
                    // Grog is placed in front of the target along its flattened forward; for an
                    // NPC at (-20, 1, 0) turned 90 degrees, the default 1.5 gives x = -18.5, z =
                    // 0, at Grog's own height.
                    Vector3 spot = target.position + ahead.normalized * distance;
                    spot.y = grog.position.y;
                    grog.position = spot;
                    Vector3 facing = target.position - spot;
                    facing.y = 0;
                    // Below this gap LookRotation would get an almost zero direction, so the
                    // rotation is left as it was.
                    if (facing.magnitude > 0.01f) grog.rotation = Quaternion.LookRotation(facing);
                    Engine.Step();
                    break;
                case "button":
                    // The last word is the method to send and every word before it is the label.
                    string method = w[^1], label = string.Join(" ", w[1..^1]);
                    // A button is found by its object's name, or else by the text on it.
                    GameObject clicked = GameObject.Find(label) ?? Object.FindObjectsOfType<MonoBehaviour>()
                        .Where(m => m.GetType().GetMethod(method) != null && m.GetComponentsInChildren<Text>().Any(t => t.text == label))
                        .Select(m => m.gameObject).FirstOrDefault() ?? throw new ArgumentException("no button " + label);
                    clicked.SendMessage(method);
                    break;
                case "drag":
                    GameObject icon = Icon(w[1]), drop = Need(w[2]);
                    // pointerDrag is how the drop handler learns which icon is being dragged.
                    PointerEventData e = new PointerEventData { pointerDrag = icon };
                    // The handlers fire in the order a real drag does: down, begin, drag, drop on
                    // the target, end, up; only begin-drag is called without a null check, because
                    // Icon found the icon by that handler.
                    icon.GetComponent<IPointerDownHandler>()?.OnPointerDown(e);
                    icon.GetComponent<IBeginDragHandler>().OnBeginDrag(e);
                    icon.GetComponent<IDragHandler>()?.OnDrag(e);
                    drop.GetComponent<IDropHandler>()?.OnDrop(e);
                    icon.GetComponent<IEndDragHandler>()?.OnEndDrag(e);
                    icon.GetComponent<IPointerUpHandler>()?.OnPointerUp(e);
                    break;
                case "hover": Icon(rest).GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData()); break;
                case "unhover": Icon(rest).GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData()); break;
                case "show": Show(); return;
                default: throw new ArgumentException("unknown command " + w[0]);
            }
            Engine.Step();
        }
        catch (Exception e)
        {
            // Missing words surface here as IndexOutOfRangeException and bad numbers as
            // FormatException.
            output.WriteLine((e is ArgumentException ? "error" : e.GetType().Name) + ": " + e.Message);
        }
    }

    void Show()
    {
        // Prints the scene, Grog's stats if he exists, each enemy's health and every non-empty
        // Text, with trailing line breaks trimmed and inner ones shown as " | ".
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        GameObject grog = GameObject.Find("Grog");
        if (grog != null)
        {
            Player p = grog.GetComponent<Player>();
            output.WriteLine($"Grog: position {grog.transform.position} health {p.currentHealth:0.0}/{p.MaxHealth:0.0} money {p.money} defense {p.defense:0.##} speed {p.moveSpeed:0.##} jump {p.jumpHeight:0.##} regen {p.Regen:0.###}");
            output.WriteLine($"weapon: {p.currentitem.itemName} ({p.currentitem.itemType})");
            output.WriteLine("equipped: " + string.Join(", ", p.equippedItems.Select(i => i == null ? "-" : i.itemName))
                + "; armour: " + string.Join(", ", p.equippedArmor.Select(a => a == null ? "-" : a.armorName)));
        }
        foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
            output.WriteLine($"enemy {e.name}: health {e.currentHealth:0.0}");
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(t.text)) output.WriteLine(t.name + ": " + t.text.TrimEnd('\n').Replace("\n", " | "));
    }
}
