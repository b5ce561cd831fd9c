/*
 * Once _buildRefreshing drops to zero, sfmp reparents this object to the _miscObj of the part with
 * the highest _selfHierarchy and snaps it to that origin.
 */
using UnityEngine;
using System.Collections;

public class moveMouse : MonoBehaviour {
	
	public GameObject _obj;

	public void setFireMousePos()
	{
		StartCoroutine(sfmp());
	}
	
	IEnumerator sfmp()
	{
		while(commonVariables._buildRefreshing > 0)
		{
			yield return null;
		}
		
		partsData tParts = null;
		int tMaxHier = 0;
		partsData[] Parts = _obj.GetComponentsInChildren<partsData>();
		foreach(partsData ppp in Parts)
		{
			// Since tMaxHier starts at 0, hierarchy 0 never wins, and of equal parts the first is
			// kept.
			if(ppp._selfHierarchy > tMaxHier)
			{
				if(ppp._miscObj != null)
				{
					tMaxHier = ppp._selfHierarchy;
					tParts = ppp;
				}
			}

			yield return null;
		}

		yield return null;
		
		if(tParts != null)
		{
			this.transform.parent = tParts._miscObj.transform;
			
			yield return null;
			
			this.transform.localPosition = Vector3.zero;
			this.transform.localRotation = Quaternion.identity;
		}
	}
}
