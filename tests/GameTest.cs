using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the example's own typed commands.</summary>
public abstract class GameTest : System.IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly Commands game;

    protected GameTest() { game = new Commands(output); }

    /// <summary>An exception in a script is printed and the frame goes on, as in Unity: none may happen.</summary>
    public void Dispose() { Assert.DoesNotContain("Exception", output.ToString()); }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines) game.Run(line);
        return output.ToString().Substring(start);
    }

    protected void Overworld()
    {
        Engine.LoadScene("Overworld");
        Run("wait 0.05");
    }

    /// <summary>Picks the weapon up into Inv0 and scrolls round to it.</summary>
    protected void Equip(string weapon)
    {
        Run("goto " + weapon, "scroll 1", "scroll 1", "scroll 1", "scroll 1");
        Assert.Equal(weapon, Grog.currentitem.itemType);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Player Grog => Get<Player>("Grog");
}
