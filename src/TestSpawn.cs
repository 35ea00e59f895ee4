/*
 * Spawns one copy of the slime prefab at this object's position with no rotation; Player triggers
 * it with F.
 */
using UnityEngine;

public class TestSpawn : MonoBehaviour
{
    public GameObject slime;
    public GameObject globalinv;

    public void Spawn()
    {
        Instantiate(slime, gameObject.transform.position, Quaternion.identity);
    }
}
