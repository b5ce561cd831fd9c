// Stand-in for Amplify Motion's camera motion blur: its motion scale is kept; nothing is rendered.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour
{
	public float MotionScale = 3f;
}
