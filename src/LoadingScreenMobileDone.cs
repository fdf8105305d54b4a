/*
 * On Awake in the intermediate scene, restores normal time and starts loading the destination.
 */
using UnityEngine;

public class LoadingScreenMobileDone : MonoBehaviour {

	void Awake()
	{
		Time.timeScale = 1f;
		LoadingScreen.CarregouCenaVazia();
	}
}
