// Stand-in for the NGUI interface kit: only the label text and slider value that the scripts use.
using UnityEngine;

public class UILabel : Component {
	public string text = "";
}

public class UISlider : Component {
	public float value = 1f;
}
