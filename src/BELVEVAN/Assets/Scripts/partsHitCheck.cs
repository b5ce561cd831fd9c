using UnityEngine;

public class partsHitCheck : MonoBehaviour
{
	private partsData _pd;
}
