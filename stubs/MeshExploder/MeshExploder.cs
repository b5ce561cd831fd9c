// Stand-in for the MeshExploder asset: Explode() leaves the object itself as it is and spawns the
// exploded copy as an empty GameObject "<name> (exploded)" at the object's place (under the given
// parent, if any) that removes itself after 2 seconds; no fragments are simulated.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	private const float FragmentLifetime = 2f;

	public void Explode()
	{
		Explode(null);
	}

	public void Explode(Transform parent)
	{
		GameObject exploded = new GameObject(name + " (exploded)");
		exploded.transform.position = transform.position;
		exploded.transform.rotation = transform.rotation;
		if (parent != null)
		{
			exploded.transform.SetParent(parent, true);
		}
		Destroy(exploded, FragmentLifetime);
	}
}
