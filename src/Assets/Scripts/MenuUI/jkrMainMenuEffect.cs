using UnityEngine;

//Effect of the JKR machine shown on the main menu (object "jkr")
public class jkrMainMenuEffect : MonoBehaviour {
}
