// Stand-in for NGUI's UIEventTrigger: lists of EventDelegates run when the pointer moves over or out of
// its object (the OnHover message).
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();

	public List<EventDelegate> onHoverOut = new List<EventDelegate>();

	private void OnHover(bool isOver)
	{
		if (current != null)
		{
			return;
		}
		current = this;
		EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
		current = null;
	}
}
