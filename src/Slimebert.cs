/*
 * Declares a subclass of NPCManager that adds no members of its own.
 */
using UnityEngine;

public class Slimebert : NPCManager
{

   
}
