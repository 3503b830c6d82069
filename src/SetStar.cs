using UnityEngine;

/// <summary>
/// Marks the win panel's star animation; the panel keeps a reference but calls nothing on it.
/// </summary>
public class SetStar : MonoBehaviour {
}
