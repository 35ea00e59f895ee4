/*
 * Checks NPC conversations: walking up, pressing e, clicking through lines typed out one character
 * after another and pressing named buttons, then reading texts, quest lists and markers found by
 * name. ToTheOffer and Kill are shared steps: the first stops at the yes/no choice, and the second
 * drops a slime to 1 HP, kills it with one click and waits a further second. Quest state lives in
 * the ActiveQuests lists, and NPCManager.ConvoNum records how far Slimebert's conversation has
 * moved. The objects "Slimebert !" and "Slimebert ?" appear before a quest is accepted and once it
 * is complete.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : GameTest
{
    /// <summary>
    /// The dialogue text as typed so far.
    /// </summary>
    static string Line => Get<Text>("DialogueLine").text;

    /// <summary>Talks to Slimebert up to the quest offer, where the yes / no buttons show.</summary>
    void ToTheOffer()
    {
        // Three clicks after e go through the opening lines to the offer.
        Run("goto Slimebert 2", "key e", "click 0", "click 0", "click 0");
        Assert.Equal("Yes", Get<Text>("YesText").text);
    }

    void Kill(string slime)
    {
        // At 1 HP the single click is lethal whatever the starting item's damage.
        Get<Slime>(slime).currentHealth = 1;
        Run("goto " + slime + " 2.5", "click 0", "wait 0.5");
        Assert.True(Get<Slime>(slime).isDead);
        Run("wait 1");
    }

    [Fact]
    public void TalkingTypesEachLineAndClicksShowItWholeOrGoOn()
    {
        Overworld();
        Run("goto Slimebert 2");
        Assert.Equal("Press 'e' to speak with Slimebert", Get<Text>("NpcPopup").text);
        Assert.NotNull(GameObject.Find("Slimebert !"));
        Assert.Null(GameObject.Find("Slimebert ?"));
        // 0.1 s into the first line three characters are typed and one voice clip has played, and
        // the health bar is hidden while talking.
        Run("key e", "wait 0.1");
        Assert.Null(GameObject.Find("HealthBar"));
        Assert.Equal("Slimebert", Get<Text>("DialogueName").text);
        Assert.Equal("Blo", Line);
        Assert.Equal("voice 0", Get<AudioSource>("Slimebert").played.Single().name);
        // A click during typing shows the whole line at once.
        Run("click 0");
        Assert.Equal("Blorp! Hello, traveller.", Line);
        // A click on a finished line moves on, and the next line types from its start: two
        // characters after 0.05 s.
        Run("click 0", "wait 0.05");
        Assert.Equal("Sl", Line);
        // Choosing No and clicking on ends the talk: the box closes, inDialogue is false and the
        // health bar returns.
        Run("click 0", "button OptionsBox optionNo", "click 0", "click 0");
        Assert.Null(GameObject.Find("DialogueBox"));
        Assert.False(Grog.inDialogue);
        Assert.NotNull(GameObject.Find("HealthBar"));
        Vector3 before = GameObject.Find("Grog").transform.position;
        // Movement and attacks work again, and going away from Slimebert clears the popup.
        Run("move 0 -1 0.1");
        Assert.True((GameObject.Find("Grog").transform.position - before).magnitude > 1);
        Assert.Contains("HitText: 1", Run("goto Slime 2.5", "click 0", "wait 0.5", "show"));
        Assert.Equal("", Get<Text>("NpcPopup").text);
    }

    [Fact]
    public void AnAcceptedQuestCountsKillsAndPaysWhenHandedIn()
    {
        Overworld();
        ActiveQuests quests = Get<ActiveQuests>("ActiveQuests");
        // A KillSpecies goal for Blue Slime, added beforehand; the three plain slime kills below
        // raise its count to 3.
        Quest hunt = new Quest { title = "Blue Hunt", questGiver = "Slimebert", goal = new QuestGoal { goalType = GoalType.KillSpecies, EnemyType = "Blue Slime", requiredAmount = 5 } };
        quests.activeQuests.Add(hunt);
        ToTheOffer();
        Run("button OptionsBox optionYes");
        // The offer shows the quest's title, description and 25 gold reward.
        Assert.Equal("Slime Trouble|Squash three slimes for Slimebert.|25", Get<Text>("QuestMenuTitle").text + "|" + Get<Text>("QuestMenuDesc").text + "|" + Get<Text>("QuestMenuGold").text);
        Run("button QuestMenu Accept", "wait 1");
        Assert.Equal("Farewell for now.", Line);
        Run("click 0", "wait 0.05");
        // Accepting moves the conversation to 1 and removes the offer marker.
        Assert.Equal(1, Get<NPCManager>("Slimebert").ConvoNum);
        Assert.Null(GameObject.Find("Slimebert !"));

        Kill("Slime");
        Kill("Slime (1)");
        Run("key f");
        Kill("Slime(Clone)");
        // Three kills complete Slime Trouble: it moves to completedQuests and the conversation to
        // 2.
        Quest trouble = quests.completedQuests.Single();
        Assert.Equal("Slime Trouble", trouble.title);
        Assert.Equal(3, hunt.goal.currentAmount);
        Assert.Equal(2, Get<NPCManager>("Slimebert").ConvoNum);
        Run("wait 0.05");
        // The hand-in marker appears a moment later.
        Assert.NotNull(GameObject.Find("Slimebert ?"));

        Run("key t");
        QuestUIBar[] bars = Object.FindObjectsOfType<QuestUIBar>();
        // The journal lists the completed quest before the active one and tints its bar green.
        Assert.Equal(new[] { "Slime Trouble", "Blue Hunt" }, bars.Select(b => b.quest.title));
        Assert.Equal(new Color(0.5f, 1, 0.5f).ToString(), bars[0].GetComponent<Image>().color.ToString());
        Run("button Blue Hunt OnClick");
        Assert.Equal("Kill 3/5 Blue Slime", Get<Text>("QuestToDo").text);
        Run("button Slime Trouble OnClick");
        Assert.Equal("Speak to Slimebert to claim your reward.", Get<Text>("QuestToDo").text);
        // Closing and reopening rebuilds the bars without duplicates and shows the first quest's
        // title; one more press closes the journal.
        Run("key t", "key t");
        Assert.Equal(2, Object.FindObjectsOfType<QuestUIBar>().Length);
        Assert.Equal("Slime Trouble", Get<Text>("QuestTitle").text);
        Run("key t");
        Assert.Empty(Object.FindObjectsOfType<QuestUIBar>());

        int money = Grog.money;
        Run("goto Slimebert 2", "key e", "click 0", "click 0");
        Assert.Equal("Slime Trouble", Get<Text>("AcceptTitle").text);
        Assert.Equal("25", Get<Text>("AcceptGold").text);
        Run("button AcceptQuest Accept", "wait 0.05");
        // Handing in pays the 25 gold, empties completedQuests, moves the conversation to 3 and
        // ends the dialogue.
        Assert.Equal(money + 25, Grog.money);
        Assert.Empty(quests.completedQuests);
        Assert.Equal(3, Get<NPCManager>("Slimebert").ConvoNum);
        Assert.False(Grog.inDialogue);
    }

    [Fact]
    public void DecliningTheOfferOrTheTurnInKeepsItForNextTime()
    {
        Overworld();
        ActiveQuests quests = Get<ActiveQuests>("ActiveQuests");
        ToTheOffer();
        // Declining at the quest menu leaves no active quest, keeps the conversation at 0 and the
        // offer marker up.
        Run("button OptionsBox optionYes", "button QuestMenu Decline", "wait 1", "click 0", "wait 0.05");
        Assert.Empty(quests.activeQuests);
        Assert.Equal(0, Get<NPCManager>("Slimebert").ConvoNum);
        Assert.NotNull(GameObject.Find("Slimebert !"));

        ToTheOffer();
        Run("button OptionsBox optionYes", "button QuestMenu Accept", "wait 1", "click 0");
        // Two kills are set by hand, so one real kill completes the quest.
        quests.activeQuests[0].goal.currentAmount = 2;
        Kill("Slime");
        int money = Grog.money;
        Run("goto Slimebert 2", "key e", "click 0", "click 0", "button AcceptQuest Decline", "wait 0.05");
        // Declining the hand-in pays nothing and keeps the quest completed, so talking again
        // offers the hand-in once more.
        Assert.Equal(money, Grog.money);
        Assert.Single(quests.completedQuests);
        Assert.False(Grog.inDialogue);
        Run("key e", "click 0", "click 0");
        Assert.NotNull(GameObject.Find("AcceptQuest"));
    }

    [Fact]
    public void TheJournalKeyClosesTheInventoryInsteadOfOpeningTheJournal()
    {
        Overworld();
        // Pressing t with the inventory open closes the inventory and opens no journal, and
        // Grog.menu ends false.
        Run("key tab", "key t");
        Assert.Null(GameObject.Find("Menu"));
        Assert.Null(GameObject.Find("QuestUI"));
        Assert.False(Grog.menu);
    }

    [Fact]
    public void TheCutsceneHidesGrogAndTheHudThenBringsThemBack()
    {
        Overworld();
        // Three clicks into this NPC's talk start the cutscene. It removes Grog, the HUD, the NPC
        // and the dialogue UI and fires Fast and FastTheme on the cutscene camera.
        Run("goto Vin Dislime & Paul Slimer 2", "key e", "click 0", "click 0", "click 0");
        Assert.Null(GameObject.Find("Grog"));
        Assert.Null(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("Vin Dislime & Paul Slimer"));
        Assert.Null(GameObject.Find("YesText"));
        Assert.Null(GameObject.Find("DialogueBox"));
        Assert.Contains("Fast", Get<Animator>("CutsceneCamera").triggers);
        Assert.Equal("FastTheme", Get<AudioSource>("CutsceneCamera").played.Single().name);
        // After 3 s the HUD is back and the camera is gone. The NPC stays gone and Grog can talk
        // to no one.
        Run("wait 3");
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("CutsceneCamera"));
        Assert.Null(GameObject.Find("Vin Dislime & Paul Slimer"));
        Assert.False(Grog.canDialogue);
        Assert.Null(Grog.currentNPC);
    }
}
