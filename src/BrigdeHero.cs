/*
 * Forwards a named message from a child object to the Hero on a parent.
 */
using UnityEngine;

public class BrigdeHero : MonoBehaviour
{
    private Hero hero;

	// Use this for initialization
	void Start ()
    {
        hero = GetComponentInParent<Hero>();
	}

    public void CallParent(string action)
    {
        hero.SendMessage(action);
    }
}
