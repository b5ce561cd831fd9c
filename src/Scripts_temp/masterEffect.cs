using UnityEngine;

//Effects of a machine made in the designer
public class masterEffect : MonoBehaviour {
	public bool _isPreview;//The machine is only shown in the designer, not raced
}
