using UnityEngine;

/// <summary>
/// A coin. When the player enters its trigger it gives its value to the score and goes.
/// </summary>
public class Moedas : MonoBehaviour {

    public float valor = 10;
    private int index;

    public void SetIndex(int id)
    {
        index = id;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The score comes first: removing the last coin ends the level, after which SetScore
            // ignores points.
            GameManager.Instance.SetScore(valor);
            GameManager.Instance.RemoveMoedas(this);
            Destroy(gameObject);
        }
    }
}
