/*
 * When a Goal-tagged trigger is entered, halts the Player, sends OnPlayerFinish to the goal object
 * and then disables itself.
 */
using UnityEngine;

public class PlayerGoalChecker : MonoBehaviour {


	void OnTriggerEnter2D( Collider2D c )
	{
		if(c.gameObject.CompareTag("Goal"))
		{
			endLevel(c.gameObject);
		}
	}

	private void endLevel(GameObject goal)
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().halt();
		goal.SendMessage("OnPlayerFinish");
		this.enabled = false;
	}

}
