using UnityEngine;

public class Camera : MonoBehaviour {

	public Transform m_target;
	public float m_positionLerp=1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp clamps t to 1, so once m_positionLerp * deltaTime reaches 1 the camera snaps to the
		// target.
		Vector3 position = Vector3.Lerp(
			transform.position,
			m_target.position,
			m_positionLerp * Time.deltaTime);

		// Keeps the camera at a fixed depth in front of the 2D scene.
		position.z = -10f;

		transform.position = position;
	}
}
