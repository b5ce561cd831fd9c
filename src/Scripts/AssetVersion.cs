using UnityEngine;

// Version number of an asset bundle, on the bundle's "VersionNumber" object (read by startScene).
public class AssetVersion : MonoBehaviour
{
	public string VerNum;
}
