/*
 * Serializable data for one NPC conversation, copied field by field into Dialogue by
 * NPCManager.UpdateDialogue.
 */
using UnityEngine;


[System.Serializable]
public class Conversation
{
    /// <summary>
    /// Lines, options and audioLines are read with the same line index, so they need matching
    /// lengths.
    /// </summary>
    public string[] Lines;
    public bool[] options;
    public AudioClip[] audioLines;
    public string yesOption;
    public string noOption;
    public bool shop;
    public bool quest;
    public bool questTurnIn;
    public Quest q;
}
