using UnityEngine;

public class ModTimeLineUI : MonoBehaviour
{
	public int _presetSlot = -1;//Save slot whose machine the timeline's objects were set from (-1: none)

	//Objects on the timeline (everything under this one) and their preset state
	private Transform[] _items = new Transform[0];
	private Vector3[] _positions = new Vector3[0];
	private Quaternion[] _rotations = new Quaternion[0];
	private Vector3[] _scales = new Vector3[0];
	private bool[] _actives = new bool[0];

	void Awake()
	{
		keepPreset();
	}

	//Takes the timeline's objects as they are now as the preset of save slot "slot"
	public void setPresetData(int slot)
	{
		_presetSlot = slot;
		keepPreset();
	}

	//Puts every object of the timeline back to its preset state (the start of the timeline)
	public void allInitialAction()
	{
		for (int i = 0; i < _items.Length; i++)
		{
			if (_items[i] == null)
			{
				continue;
			}
			_items[i].localPosition = _positions[i];
			_items[i].localRotation = _rotations[i];
			_items[i].localScale = _scales[i];
			_items[i].gameObject.SetActive(_actives[i]);
		}
	}

	void keepPreset()
	{
		Transform[] all = GetComponentsInChildren<Transform>(true);
		_items = new Transform[all.Length - 1];
		_positions = new Vector3[_items.Length];
		_rotations = new Quaternion[_items.Length];
		_scales = new Vector3[_items.Length];
		_actives = new bool[_items.Length];
		int n = 0;
		foreach (Transform item in all)
		{
			if (item == transform)
			{
				continue;
			}
			_items[n] = item;
			_positions[n] = item.localPosition;
			_rotations[n] = item.localRotation;
			_scales[n] = item.localScale;
			_actives[n] = item.gameObject.activeSelf;
			n++;
		}
	}
}
