using UnityEngine;

public class ModVanillaPartEditor
{
	//Vanilla parts are used as the game ships them: this build of the mod edits none.
	public static GameObject PartEditor(GameObject part)
	{
		return part;
	}
}
