/*
 * Loops a UISprite through numbered frames, switching to the next frame every _spd seconds while
 * the component runs.
 */
using UnityEngine;
using System.Collections;

public class spriteAnimation : MonoBehaviour {
	
	public string _baseName;
	public int _num;
	public float _spd;
	public UISprite _sprite;
	private int _currentNum;
	
	// Use this for initialization
	void Start () {
		// The first name is assigned only after the first wait, so frame 2 is the first one shown.
		_currentNum = 1;
		StartCoroutine(playAnim());
	}
	
	
	IEnumerator playAnim()
	{
		while(true)
		{
			yield return new WaitForSeconds(_spd);
			
			_currentNum = _currentNum + 1;
			if(_currentNum > _num)
			{
				_currentNum = 1;
			}
			
			// Pads numbers below 10, e.g. base "fx": frame 7 becomes "fx07" and frame 12 becomes
			// "fx12".
			if(_currentNum<10)
			{
				_sprite.spriteName = _baseName + "0" + _currentNum;
			}
			else
			{
				_sprite.spriteName = _baseName + _currentNum;	
			}
		}
	}
}
