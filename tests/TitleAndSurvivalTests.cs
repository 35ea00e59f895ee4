/*
 * Checks that the title screen animations fire at the right times, that Play reaches the
 * Overworld, and that Slimey Survival plays from its start until the scene returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleAndSurvivalTests : GameTest
{
    [Fact]
    public void TitleScreenPlaysItsAnimationsAndPlayLoadsTheOverworld()
    {
        Run("wait 0.1");
        Assert.Contains("Go", Get<Animator>("Title").triggers);
        Assert.Empty(Get<Animator>("QuitButton").triggers);
        // The quit button animation starts only after the extra half second.
        Run("wait 0.5");
        Assert.Contains("Go", Get<Animator>("QuitButton").triggers);
        Assert.Contains("scene: MainMenu", Run("button PlayButton OnClick", "wait 1", "show"));
        Assert.Contains("Go", Get<Animator>("Main Camera").triggers);
        Assert.Contains("scene: Overworld", Run("wait 1.1", "show"));
        // An unknown command yields this error text instead of throwing.
        Assert.Equal("error: unknown command dance\n", Run("dance"));
    }

    [Fact]
    public void SlimeySurvivalSpawnsSlimesAndReturnsOnceTheQuestIsDone()
    {
        Overworld();
        Run("key f");
        // In the Overworld, key f spawns a slime at this fixed point.
        Assert.Equal(new Vector3(20, 1, -20).ToString(), GameObject.Find("Slime(Clone)").transform.position.ToString());
        Run("goto SlimeySurvivalWarp 0");
        Assert.Contains("scene: SlimeySurvival", Run("show"));
        Assert.Equal(2, Object.FindObjectsOfType<Slime>().Length);
        // The same key spawns nothing in SlimeySurvival, but waiting 7 seconds adds two slimes.
        Run("key f");
        Assert.Equal(2, Object.FindObjectsOfType<Slime>().Length);
        Run("wait 7");
        Assert.Equal(4, Object.FindObjectsOfType<Slime>().Length);
        // Health 1 makes one click lethal. The rename lets goto find this slime, and renaming it
        // back afterwards stops the next round from finding it again.
        for (int kill = 0; kill < 3; kill++)
        {
            Slime target = Object.FindObjectsOfType<Slime>().First(s => !s.isDead);
            foreach (Slime s in Object.FindObjectsOfType<Slime>()) s.currentHealth = 1;
            target.name = "Target";
            Run("goto Target 2.5", "click 0", "wait 0.5");
            target.name = "Dead";
        }
        // After the third kill, the scene returns to the Overworld.
        Assert.Contains("scene: Overworld", Run("wait 0.1", "show"));
    }
}
