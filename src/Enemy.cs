/*
 * Moves an enemy toward the player using physics. Update chooses a push direction and sets the
 * engine sound pitch from the body's real speed. FixedUpdate applies the stored push, and touching
 * the player knocks it away. All chasing stops once the player is gone or the round is won or
 * lost.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public float speed;
    public float speedSoundMultiplier;
    public AudioClip[] wallHitSounds;
    private AudioSource audioSourceAt;
    private Rigidbody rigidBodyAt;
    private Vector3 velocity;
    private Vector3 velocityRaw;
    private float valorX;
    private float valorY;
    public float forceOnContact = 1000;
	// Use this for initialization
	void Start () {
        rigidBodyAt = GetComponent<Rigidbody>();
        audioSourceAt = GetComponent<AudioSource>();
	}

    void Update () {
        if (Player.Instance == null || (GameManager.Instance != null && (GameManager.Instance.playerMorreu || GameManager.Instance.playerGanhou)))
            return;

        // Each axis gets only the sign toward the player, so the push is always diagonal, with
        // length speed times about 1.41.
        if (Player.Instance.transform.position.x < transform.position.x)
        {
            valorX = -1;
        } else {
            valorX = 1;
        }
        if (Player.Instance.transform.position.z < transform.position.z)
        {
            valorY = -1;
        } else {
            valorY = 1;
        }
        velocityRaw = new Vector3(valorX, 0, valorY);

        velocity = velocityRaw * speed;

        audioSourceAt.pitch = speedSoundMultiplier * rigidBodyAt.velocity.magnitude;
    }

    void FixedUpdate()
    {
        rigidBodyAt.AddForce(velocity * Time.fixedDeltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // The knockback points from this enemy's centre out through the first contact point,
            // so the player is shoved away from the enemy.
            Vector3 forceDir = collision.contacts[0].point - transform.position;
            forceDir = forceDir.normalized;
            collision.gameObject.GetComponent<Rigidbody>().AddForce(forceDir * forceOnContact);
        }
    }
}
