/*
 * Shows frames per second on dbgText, averaged over windows of at least half a second of real
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class getFPS : MonoBehaviour {

	int frameCount = 0;
	float prevTime = 0.0f;
	public Text dbgText;

	void Start () {
		frameCount = 0;
		prevTime = 0.0f;
	}
	void Update () {
		frameCount++;
		float time = Time.realtimeSinceStartup - prevTime;
		if( time >= 0.5f )
		{
			dbgText.text = "FPS: " + (frameCount / time);
			frameCount = 0;
			prevTime = Time.realtimeSinceStartup;
		}	
	}
}
