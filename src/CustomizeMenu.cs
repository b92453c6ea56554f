using UnityEngine;

/// <summary>
/// Holds the purchase sound that LoadMaster plays when an ad reward is granted.
/// </summary>
public class CustomizeMenu : MonoBehaviour {

	public AudioSource BuySoundSource;
	public AudioClip BuySound;
}
