using UnityEngine;

/// <summary>
/// Held by the menus as AM; none of them calls it yet.
/// </summary>
public class AreaManager : MonoBehaviour {
}
