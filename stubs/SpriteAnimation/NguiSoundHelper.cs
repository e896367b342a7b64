// Stand-in for the NguiSoundHelper add-on (NGUI helper): holds the click sound of the widget it sits on.
using UnityEngine;

public class NguiSoundHelper : MonoBehaviour
{
	public AudioClip audioClip;
}
