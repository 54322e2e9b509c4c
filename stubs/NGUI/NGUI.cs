// Stand-in for the NGUI widgets the game's scripts use: plain behaviours that hold their value.
// Nothing is drawn; the start program sets a slider or field as the player would.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIButton : MonoBehaviour { }
