/*
 * Forwards a named message from a child object to the Monster on a parent.
 */
using UnityEngine;

public class BrigdeMonster : MonoBehaviour
{
    private Monster monster;

	// Use this for initialization
	void Start ()
    {
        monster = GetComponentInParent<Monster>();
	}

    public void CallParent(string action)
    {
        monster.SendMessage(action);
    }
}
