// Stand-in for the NGUI widgets the scripts use: a label prints its text when it is set, as the
// player would read it; a texture keeps its alpha and height and draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour {
	string shown = "";

	public string text {
		get { return shown; }
		set { shown = value; Debug.Log (name + ": " + value); }
	}
}

public class UITexture : MonoBehaviour {
	public float alpha = 1;
	public int height;
}
