/*
 * Reports seconds elapsed since the last reset, based on time since level load.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private float lastReset;

	public float getTime()
	{
		return Time.timeSinceLevelLoad - lastReset;
	}

	public void reset()
	{
		// Right after reset, getTime is slightly negative until the 0.02 s offset passes.
		lastReset = Time.timeSinceLevelLoad + .02f;
	}
}
