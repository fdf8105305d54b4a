using UnityEngine;

/// <summary>
/// The ball that the player rolls with the Horizontal and Vertical axes.
/// </summary>
public class Player : MonoBehaviour {

    public float speed;
    private Rigidbody rigidBodyAt;
    private Vector3 velocity;
    private bool morreu;

    // Singleton
    private static Player instance;
    public static Player Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

	void Start () {
        rigidBodyAt = GetComponent<Rigidbody>();
	}

    void Update () {
        if (morreu)
            return;

        velocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed;
    }

    void FixedUpdate()
    {
        rigidBodyAt.AddForce(velocity * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Stops the ball; from then on it takes no input.
    /// </summary>
    public void PlayerMorreu()
    {
        morreu = true;
        velocity = Vector3.zero;
        rigidBodyAt.velocity = Vector3.zero;
    }
}
