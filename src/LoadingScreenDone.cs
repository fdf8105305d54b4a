/*
 * On Awake, reports the destination scene as loaded so the loading overlay fades out.
 */
using UnityEngine;

public class LoadingScreenDone : MonoBehaviour
{
	void Awake()
	{
		LoadingScreen.CarregouCenaAtual();
	}
}
