/*
 * Gives a machine part a wireframe look when the machine is destroyed, restores its materials on
 * revival, and switches between the full model and a replacement by distance. Start keeps the
 * component only when commonVariables._currentPlace is 1, then getStatusScript climbs the
 * hierarchy to find the machineStatus and the renderer. Update does nothing until that status is
 * found. setWireframe saves the current materials into _defaultMaterials, and Update later puts
 * them back, so the saved array is shared state between the two. In race status 0 or 4, Update
 * instead restores the materials once after waypoint loading completes.
 */
using UnityEngine;
using System.Collections;

public class breakWireframe : MonoBehaviour {
	private GameObject _rootObj;
	private machineStatus _status;

	/// <summary>
	/// Counts only frames where health is at or below zero; it is not reset if health recovers
	/// first, so short dips add up toward the 0.1 s.
	/// </summary>
	private float _timer;

	private bool _once;
	/// <summary>
	/// Latch that limits the load-time restore to a single run.
	/// </summary>
	private bool _once2;

	public bool _skining;
	public GameObject _obj;
	public Material _wireframeMaterial;
	/// <summary>
	/// The Inspector value is overwritten by setWireframe with the renderer's current materials
	/// before the wireframe is applied.
	/// </summary>
	public Material[] _defaultMaterials = new Material[5];
	public Material _newMaterial;

	private SkinnedMeshRenderer _renderer;
	private MeshRenderer _renderer2;

	public LODGroup _lodGroup;

	public bool _isReplace;
	public GameObject _replaceObj;
	public GameObject _lodObj;

	// Use this for initialization
	void Start () {
		if(commonVariables._currentPlace == 1){	//ゲーム中のみ実行
			_rootObj = this.gameObject;
			StartCoroutine("getStatusScript");
		}else{
			Destroy(this);
		}
	}

	// Update is called once per frame
	void Update () {
		if(_status != null){
			//ロード完了後はフラグを解除し毎フレーム実行
			if(commonVariables._cv_raceStatus != 4 && commonVariables._cv_raceStatus != 0){

				//マテリアル変更
				if(!_once){
					if((_status._currentHealth <= 0) && !_status._enabledOverride){
						_timer += Time.deltaTime;
						if(_timer > 0.1f){
							_timer = 0;
							_once = true;
							//マテリアル変更
							StartCoroutine("setWireframe");
						}
					}
				}else if(_status._currentHealth > 0){
					_once = false;

					if(_skining){
						// Puts back the materials saved by setWireframe.
						_renderer.materials = _defaultMaterials;
					}else{
						_renderer2.materials = _defaultMaterials;
					}
				}


				// Online, a machine counts when its photon view is owned here and is not a scene
				// view; offline, only machine number 0 counts. Such machines never switch to the
				// simple view.
				bool isMineOrAi = false;
				if(!PhotonNetwork.offlineMode){	//オンライン
					if( _status._photonview.isMine && !_status._photonview.isSceneView ) {	//自分又はAI
						isMineOrAi = true;
					}
				}else{
					if(_status._myNumber == 0){	//自分
						isMineOrAi = true;
					}
				}


				//表示モデルを切り替え（視覚）
				if(commonVariables._cv_raceStatus >= 1){
					// Beyond 100 units, or with always-simple set, other machines hide the
					// renderer and show _replaceObj unless _noSimpleView is set; everything else
					// shows the full renderer.
					if(_status._distanceToPlayer > 100 || config._gAlwaysSimple){
						if(!isMineOrAi && !_status._noSimpleView){
							if(_skining){
								_renderer.enabled = false;
							}else{
								_renderer2.enabled = false;
							}
							if(_isReplace){
								_replaceObj.SetActive(true);
							}
						}else{
							if(_skining){
								_renderer.enabled = true;
							}else{
								_renderer2.enabled = true;
							}
							if(_isReplace){
								_replaceObj.SetActive(false);
							}
						}
					}else{
						if(_skining){
							_renderer.enabled = true;
						}else{
							_renderer2.enabled = true;
						}
						if(_isReplace){
							_replaceObj.SetActive(false);
						}
					}
				}
			}else{	//ロード時(この後、通常処理に戻る)
				if(commonVariables._completeWpLoad && !_once2){
					_once2 = true;
					//表示モデルを切り替え（視覚）
					if(_skining){
						_renderer.enabled = true;
						// Skips the restore while _defaultMaterials still holds no saved
						// materials, so the renderer is not given an empty slot.
						if(_defaultMaterials[0] != null){
							_renderer.materials = _defaultMaterials;
						}
					}else{
						_renderer2.enabled = true;
						if(_defaultMaterials[0] != null){
							_renderer2.materials = _defaultMaterials;
						}
					}

					if(_isReplace){
						_replaceObj.SetActive(false);
					}
				}
			}
		}


	}

	IEnumerator getStatusScript(){
		// Climbs one parent per frame until the parent is named "allUnits"; the machineStatus is
		// read from two levels above the object reached. Precondition: such an ancestor exists, or
		// transform.parent becomes null and the loop throws.
		while(_rootObj.transform.parent.name != "allUnits"){
			_rootObj = _rootObj.transform.parent.gameObject;
			yield return null;
		}
		_status = _rootObj.transform.parent.transform.parent.GetComponent<machineStatus>();
		if(_skining){
			_renderer = _obj.GetComponent<SkinnedMeshRenderer>();
		}else{
			_renderer2 = _obj.GetComponent<MeshRenderer>();
		}
	}

	/// <summary>
	/// Builds a new material array: slots whose material name contains "color5" keep their
	/// material, and every other slot gets _wireframeMaterial. Example: ["body", "color5_light"]
	/// becomes [wireframe, color5_light]. There is no yield before yield break, so all of it runs
	/// in the first step.
	/// </summary>
	IEnumerator setWireframe(){
		Material[] updatedMaterials;
		if(_skining){
			_renderer = _obj.GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials = _renderer.materials;
			updatedMaterials = new Material[_renderer.materials.Length];
			for(int i=0;i<_renderer.materials.Length;i++){
				int colorTag = _renderer.materials[i].name.IndexOf("color5");
				if(colorTag >= 0){
					updatedMaterials[i] = _renderer.materials[i];
				}else{
					updatedMaterials[i] = _wireframeMaterial;
				}
			}
			_renderer.materials = updatedMaterials;
		}else{
			_renderer2 = _obj.GetComponent<MeshRenderer>();
			_defaultMaterials = _renderer2.materials;
			updatedMaterials = new Material[_renderer2.materials.Length];
			for(int i=0;i<_renderer2.materials.Length;i++){
				int colorTag = _renderer2.materials[i].name.IndexOf("color5");
				if(colorTag >= 0){
					updatedMaterials[i] = _renderer2.materials[i];
				}else{
					updatedMaterials[i] = _wireframeMaterial;
				}
			}
			_renderer2.materials = updatedMaterials;
		}
		yield break;
	}
}
