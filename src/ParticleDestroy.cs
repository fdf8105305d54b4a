/*
 * Destroys its GameObject tempo seconds after Start.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
	public float tempo;

	void Start()
	{
		Invoke("Destruindo", tempo);
	}

	void Destruindo()
	{
		Destroy(gameObject);
	}
}
