/*
 * Fills the quest log when it opens and empties it when it closes. QuestUiOpened builds one bar
 * per quest: completed quests first, tinted completeColor, then active ones. Each bar is wired to
 * the shared title, description and to-do texts. It then reselects any bar whose quest title
 * matches the title text still shown, so the detail view refreshes. QuestUiClosed destroys every
 * bar; the two calls must pair up, or bars pile up with each opening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildQuests : MonoBehaviour
{
    public List<GameObject> currentQuests = new List<GameObject>();
    public GameObject QuestList;
    public GameObject ActiveQuest;
    public GameObject questPrefab;
    public GameObject currentQuest;
    public Color completeColor;
    public Text Title;
    public Text Desc;
    public Text ToDo;
    
    public void QuestUiOpened()
    {
        
        foreach (Quest q in ActiveQuest.GetComponent<ActiveQuests>().completedQuests)
        {
            // currentQuest only holds the bar being built; currentQuests keeps all of them.
            currentQuest = Instantiate(questPrefab);
            currentQuest.transform.SetParent(QuestList.transform);
            currentQuest.GetComponentInChildren<Text>().text =  q.title;
            currentQuest.GetComponent<QuestUIBar>().title = Title;
            currentQuest.GetComponent<QuestUIBar>().description = Desc;
            currentQuest.GetComponent<QuestUIBar>().ToDo = ToDo;
            currentQuest.GetComponent<QuestUIBar>().quest = q;
            currentQuest.GetComponent<Image>().color = completeColor;
            currentQuests.Add(currentQuest);
        }
        
        foreach (Quest q in ActiveQuest.GetComponent<ActiveQuests>().activeQuests)
        {
            currentQuest = Instantiate(questPrefab);
            currentQuest.transform.SetParent(QuestList.transform);
            currentQuest.GetComponentInChildren<Text>().text =  q.title;
            currentQuest.GetComponent<QuestUIBar>().title = Title;
            currentQuest.GetComponent<QuestUIBar>().description = Desc;
            currentQuest.GetComponent<QuestUIBar>().ToDo = ToDo;
            currentQuest.GetComponent<QuestUIBar>().quest = q;
            currentQuests.Add(currentQuest);
        }
        
        // Title.text still holds the last selection; a matching bar's OnClick rewrites the details
        // with current progress.
        foreach (GameObject bar in currentQuests)
        {
            if (bar.GetComponent<QuestUIBar>().quest.title == Title.text)
            {
                bar.GetComponent<QuestUIBar>().OnClick();
            }
        }
    }

    public void QuestUiClosed()
    {
        foreach (GameObject bar in currentQuests)
        {
            Destroy(bar);
        }
        // Clearing after destroying keeps the next opening from touching destroyed bars.
        currentQuests.Clear();
    }
}
