// Stand-in for 2D Toolkit's tile map: its data (layers with their Unity layer) and built render data
// are kept as plain state; Dispose drops the render data. Nothing is drawn.
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	public class LayerInfo
	{
		public int unityLayer;
	}
}

public class tk2dTileMapData
{
	public tk2dRuntime.TileMap.LayerInfo[] Layers = new tk2dRuntime.TileMap.LayerInfo[] { new tk2dRuntime.TileMap.LayerInfo() };
}

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData _baseData = new tk2dTileMapData();

	public bool _hasRendererData = true;

	public void Dispose()
	{
		_hasRendererData = false;
	}
}
