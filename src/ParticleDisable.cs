/*
 * Deactivates its GameObject tempo seconds after each enable. Cancelling the pending call first
 * restarts the timer when the object is re-enabled.
 */
using UnityEngine;

public class ParticleDisable : MonoBehaviour
{
	public float tempo;

	void OnEnable()
	{
		CancelInvoke("Desligando");
		Invoke("Desligando", tempo);
	}

	void Desligando()
	{
		gameObject.SetActive(false);
	}
}
