// Stand-in for the Beautify camera effect: a component that is switched on and off; nothing is rendered.
using UnityEngine;

namespace BeautifyEffect
{
	public class Beautify : MonoBehaviour
	{
	}
}
