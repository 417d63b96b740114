using UnityEngine;

public class ParticleKiller : MonoBehaviour {

	private float m_elapsedTime;
	private float m_targetTime;

	// Use this for initialization
	void Start () {
		// Destroys this object once the particle system's duration has passed.
		m_targetTime = particleSystem.duration;
	}
	
	// Update is called once per frame
	void Update () {
		m_elapsedTime += Time.deltaTime;
		if(m_elapsedTime >= m_targetTime)
			Destroy(this.gameObject);
	}
}
