// Stand-in for iTween: a tween is an iTween component on its target; Pause and Resume disable and
// enable the tweens on a GameObject (the scripts only pause and resume tweens set up in the scene).
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = true;
		}
	}
}
