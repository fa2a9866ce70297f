/*
 * Destroys its own game object after about two seconds of deltaTime have accumulated across
 * FixedUpdate calls.
 */
using UnityEngine;

public class DtrapBullet : MonoBehaviour {
	private float m_Elapse;
	
	// Use this for initialization
	void Start () {
		m_Elapse = 0f;
	}

	void FixedUpdate() {
		m_Elapse += Time.deltaTime;
		if (m_Elapse >= 2f) {
			Debug.Log("Destroy is Bullet");
			Object.Destroy (this.gameObject);
		}
	}
}
