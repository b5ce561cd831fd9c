/*
 * Steps a material's main texture offset through _texCount equal frames, moving one frame each
 * time _animationSpeed seconds have passed.
 */
using UnityEngine;

public class animationTextureCtrl : MonoBehaviour {
	[SerializeField] private Material 	_targetMaterial;
	private Vector2	_currentOffset;
	private float		_timer;
	
	[SerializeField] private float		_animationSpeed = 1f;
	[SerializeField] private int		_texCount = 2;
	
	private float		_currentValue = 1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		_timer += Time.deltaTime;
		if (_timer > _animationSpeed) {
			_timer = 0;
			// With _texCount 2 the x offset goes 1, then 0.5, then 0, then 0.5, wrapped by Repeat,
			// while y stays 1.
			_currentValue = Mathf.Repeat(_currentValue + 1f/_texCount, 1);
			_currentOffset = new Vector2(_currentValue, 1);
			_targetMaterial.SetTextureOffset ("_MainTex", _currentOffset);
		}
	}

}
