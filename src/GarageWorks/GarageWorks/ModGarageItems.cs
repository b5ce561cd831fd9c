using UnityEngine;

public class ModGarageItems : MonoBehaviour
{
	public static string _GarageItemsDebug = string.Empty;//Garage debug text (shown in the parts code debug label)

	public GameObject _floors;//One child per floor, in the order of _floorNames
	public string[] _floorNames;//Floor button labels
	public GameObject _items;//One child per garage item, in the order of _itemNames
	public string[] _itemNames;//Garage button labels
	public ReflectionProbe _modProbe;//Reflection probe of the garage (follows the background colour)

	public string _noItemName = "None";//Garage button label when no item is shown

	private int _currentFloor;

	//The garage opens on the first floor and the first item (machineBuilderUI starts both states at 0)
	void Awake()
	{
		showOnly(_floors, 0);
		showOnly(_items, 0);
	}

	//Shows floor number "floor" only and returns its name
	public string CycleFloors(int floor)
	{
		if (_floorNames == null || _floorNames.Length == 0)
		{
			return string.Empty;
		}
		if (floor < 0 || floor >= _floorNames.Length)
		{
			floor = 0;
		}
		_currentFloor = floor;
		showOnly(_floors, floor);
		UpdateFloorMaterials();
		return _floorNames[floor];
	}

	//Shows garage item number "item" only and returns its name; item _itemNames.Length shows none
	public string CycleGarageItems(int item)
	{
		if (_itemNames == null || item < 0 || item >= _itemNames.Length)
		{
			showOnly(_items, -1);
			return _noItemName;
		}
		showOnly(_items, item);
		return _itemNames[item];
	}

	//Puts the garage's floor materials (machineBuilderUI._floorMatMain on the first slot, _floorMatSub on the others) on the shown floor
	public void UpdateFloorMaterials()
	{
		machineBuilderUI builder = FindObjectOfType<machineBuilderUI>();
		if (builder == null || _floors == null || _currentFloor >= _floors.transform.childCount)
		{
			return;
		}
		foreach (Renderer renderer in _floors.transform.GetChild(_currentFloor).GetComponentsInChildren<Renderer>(true))
		{
			Material[] materials = renderer.sharedMaterials;
			for (int i = 0; i < materials.Length; i++)
			{
				Material material = i == 0 ? builder._floorMatMain : builder._floorMatSub;
				if (material != null)
				{
					materials[i] = material;
				}
			}
			renderer.sharedMaterials = materials;
		}
	}

	void showOnly(GameObject parent, int index)
	{
		if (parent == null)
		{
			return;
		}
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			parent.transform.GetChild(i).gameObject.SetActive(i == index);
		}
	}
}
