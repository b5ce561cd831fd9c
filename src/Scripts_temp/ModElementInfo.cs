using UnityEngine;

public class ModElementInfo
{
	//Colour of each weapon part type (partsData weapon types: 0 projectile, 1 trap, 2 close-range, 3 special)
	public static Color[] elementColor = new Color[]
	{
		Color.white,
		new Color(1f, 0.733f, 0f, 1f),//ffbb00
		new Color(1f, 0f, 0.2f, 1f),//ff0033
		new Color(1f, 0f, 0.475f, 1f)//ff0079
	};
}
