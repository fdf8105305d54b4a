/*
 * Each frame, eases this object toward the player's x and z position with a bouncing curve over
 * speed seconds, keeping its height; nothing moves while no player exists.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {

    public float speed = 1;
	void Update () {
        if (Player.Instance == null)
            return;

        iTween.MoveUpdate(gameObject, iTween.Hash("x", Player.Instance.gameObject.transform.position.x,
                                                 "z", Player.Instance.gameObject.transform.position.z,
                                                 "time", speed,
                                                 "easetype", iTween.EaseType.easeInOutBounce)
                         );
	}
}
