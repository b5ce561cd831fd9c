// Stand-in for 2D Toolkit's text mesh: its colour is kept; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public Color color = Color.white;
}
