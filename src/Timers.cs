using UnityEngine;

/// <summary>
/// Timer helper; Utils adds two to its object. No script calls a member of it.
/// </summary>
public class Timers : MonoBehaviour {
}
