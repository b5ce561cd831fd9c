/*
 * Runs a key-assignment screen that shows and changes cInput bindings. Each frame, Update first
 * makes sure seven extra rows have been cloned into the scroll view by GenerateUI, then copies
 * every action's slot 1 and slot 2 binding text from cInput into paired labels. The setKey button
 * handlers share one pattern: refuse while waitScreen is active, otherwise show it, play a sound
 * and ask cInput to capture a new input for one action name and slot. cInput's OnKeyChanged event,
 * subscribed only while the component is enabled, reaches updateKey, which hides waitScreen three
 * frames later and so unblocks the handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class keyAssignSc : MonoBehaviour {

	/// <summary>
	/// Each label array holds a pair: index 0 shows the slot 1 binding and index 1 the slot 2
	/// binding of the action Update reads for it. Every array needs at least two elements, because
	/// Update writes index 1 for all of them and index 0 for most; one missing label throws and
	/// stops the rest of that frame's refresh.
	/// </summary>
	public UILabel[] _LturnVal;
	public UILabel[] _RturnVal;
	public UILabel[] _brakeVal;
	public UILabel[] _Latk;
	public UILabel[] _Ratk;
	public UILabel[] _bst;
	public UILabel[] _sbst;
	public UILabel[] _or;
	public UILabel[] _rs;
	public UILabel[] _rep;
	public UILabel[] _ast1;
	public UILabel[] _ast2;
	public UILabel[] _ast3;
	public UILabel[] _back;
	public UILabel[] _camSwitch;
	public UILabel[] _camLeft;
	public UILabel[] _camRight;
	public UILabel[] _camUp;
	public UILabel[] _camDown;
	public UILabel[] _pause;
	public UILabel[] _ui;
	public UILabel[] _css;

	public UILabel[] _cMovXp;
	public UILabel[] _cMovXn;
	public UILabel[] _cMovYp;
	public UILabel[] _cMovYn;
	public UILabel[] _cMovZp;
	public UILabel[] _cMovZn;
	public UILabel[] _cRotXp;
	public UILabel[] _cRotXn;
	public UILabel[] _cRotYp;
	public UILabel[] _cRotYn;
	public UILabel[] _cRotZp;
	public UILabel[] _cRotZn;
	public UILabel[] _cShot;
	public UILabel[] _cSettings;

	/// <summary>
	/// Busy overlay that also works as the capture lock: every setKey handler returns early while
	/// it is active in the hierarchy, and only waitScreenDelay turns it off again.
	/// </summary>
	public GameObject waitScreen;

    /// <summary>
    /// Any inspector values in these four arrays, and in the three below, are replaced on the first
    /// Update by labels taken from the rows GenerateUI clones.
    /// </summary>
    public UILabel[] _mShiftUp;
    public UILabel[] _mShiftDown;
    public UILabel[] _mAst4;
    public UILabel[] _mAst5;

    /// <summary>
    /// Once true, GenerateUI does nothing. If it is already true when the scene starts, no rows are
    /// cloned, and the _m arrays must be filled in the inspector, or Update fails when it indexes
    /// them.
    /// </summary>
    public bool _UIGenerated;

    public UILabel[] _mShiftNeutral;
    public UILabel[] _msbLeft;
    public UILabel[] _msbRight;
    // Use this for initialization
    void Start () {
		// A static cInput setting, so it stays in effect after this component goes away. It is set
		// here before any button can call ChangeKey.
		cInput.allowDuplicates = true;
	}

	// Update is called once per frame
	void Update () {
        // Must come before the label writes below, because on the first frame the _mShiftUp,
        // _mShiftDown, _mAst4, _mAst5, _mShiftNeutral, _msbLeft and _msbRight arrays only become
        // valid inside GenerateUI.
        GenerateUI();
		// Polling every frame keeps the labels in step after a capture or a ResetInputs call
		// without tracking which action changed. The number argument picks the slot, matching the
		// slot passed to ChangeKey by the p and s handlers.
		_LturnVal[0].text = cInput.GetText("left",1);
		_LturnVal[1].text = cInput.GetText("left",2);

		_RturnVal[0].text = cInput.GetText("right",1);
		_RturnVal[1].text = cInput.GetText("right",2);

		_brakeVal[0].text = cInput.GetText("brake",1);
		_brakeVal[1].text = cInput.GetText("brake",2);

		_Latk[0].text = cInput.GetText("Latk",1);
		_Latk[1].text = cInput.GetText("Latk",2);

		_Ratk[0].text = cInput.GetText("Ratk",1);
		_Ratk[1].text = cInput.GetText("Ratk",2);

		_bst[0].text = cInput.GetText("boost",1);
		_bst[1].text = cInput.GetText("boost",2);

		_sbst[0].text = cInput.GetText("sboost",1);
		_sbst[1].text = cInput.GetText("sboost",2);

		_or[0].text = cInput.GetText("override",1);
		_or[1].text = cInput.GetText("override",2);

		_rs[0].text = cInput.GetText("rs",1);
		_rs[1].text = cInput.GetText("rs",2);

		_rep[0].text = cInput.GetText("rep",1);
		_rep[1].text = cInput.GetText("rep",2);

		_ast1[0].text = cInput.GetText("ast1",1);
		_ast1[1].text = cInput.GetText("ast1",2);

		_ast2[0].text = cInput.GetText("ast2",1);
		_ast2[1].text = cInput.GetText("ast2",2);

		_ast3[0].text = cInput.GetText("ast3",1);
		_ast3[1].text = cInput.GetText("ast3",2);

		_back[0].text = cInput.GetText("back",1);
		_back[1].text = cInput.GetText("back",2);
		_camSwitch[0].text = cInput.GetText("camSwitch",1);
		_camSwitch[1].text = cInput.GetText("camSwitch",2);
		_camLeft[0].text = cInput.GetText("camLeft",1);
		_camLeft[1].text = cInput.GetText("camLeft",2);
		_camRight[0].text = cInput.GetText("camRight",1);
		_camRight[1].text = cInput.GetText("camRight",2);
		_camUp[0].text = cInput.GetText("camUp",1);
		_camUp[1].text = cInput.GetText("camUp",2);
		_camDown[0].text = cInput.GetText("camDown",1);
		_camDown[1].text = cInput.GetText("camDown",2);

		// The pause action is read with the one-argument GetText, and only index 1 of its pair is
		// written; index 0 keeps whatever text it had.
		_pause[1].text = cInput.GetText("pause");

		_ui[0].text = cInput.GetText("ui",1);
		_ui[1].text = cInput.GetText("ui",2);

		_css[0].text = cInput.GetText("css",1);
		_css[1].text = cInput.GetText("css",2);

		// The six pairs from here on are set by setKeyC01p through setKeyC06s, in the same order:
		// cleft, cright, cup, cdown, cforward, cback.
		_cMovXp[0].text = cInput.GetText("cleft",1);
		_cMovXp[1].text = cInput.GetText("cleft",2);

		_cMovXn[0].text = cInput.GetText("cright",1);
		_cMovXn[1].text = cInput.GetText("cright",2);

		_cMovYp[0].text = cInput.GetText("cup",1);
		_cMovYp[1].text = cInput.GetText("cup",2);

		_cMovYn[0].text = cInput.GetText("cdown",1);
		_cMovYn[1].text = cInput.GetText("cdown",2);

		_cMovZp[0].text = cInput.GetText("cforward",1);
		_cMovZp[1].text = cInput.GetText("cforward",2);

		_cMovZn[0].text = cInput.GetText("cback",1);
		_cMovZn[1].text = cInput.GetText("cback",2);

		// The crx and cry actions, like pause, use the one-argument GetText and fill only index 1
		// of their pairs.
		_cRotXp[1].text = cInput.GetText("crx+");

		_cRotXn[1].text = cInput.GetText("crx-");

		_cRotYp[1].text = cInput.GetText("cry+");

		_cRotYn[1].text = cInput.GetText("cry-");

		_cRotZp[0].text = cInput.GetText("crz+",1);
		_cRotZp[1].text = cInput.GetText("crz+",2);

		_cRotZn[0].text = cInput.GetText("crz-",1);
		_cRotZn[1].text = cInput.GetText("crz-",2);

		_cShot[0].text = cInput.GetText("cshot",1);
		_cShot[1].text = cInput.GetText("cshot",2);

		// csettings is also read without a slot number, into index 1 only.
		_cSettings[1].text = cInput.GetText("csettings");

        // These pairs and the three below are labels inside the cloned rows, so their text appears
        // only after GenerateUI has run earlier in this same call.
        _mShiftUp[0].text = cInput.GetText("shiftUp", 1);
        _mShiftUp[1].text = cInput.GetText("shiftUp", 2);
        _mShiftDown[0].text = cInput.GetText("shiftDown",1);
        _mShiftDown[1].text = cInput.GetText("shiftDown", 2);
        _mAst4[0].text = cInput.GetText("ast4",1);
        _mAst4[1].text = cInput.GetText("ast4", 2);
        _mAst5[0].text = cInput.GetText("ast5",1);
        _mAst5[1].text = cInput.GetText("ast5", 2);
        
        _mShiftNeutral[0].text = cInput.GetText("shiftNeutral", 1);
        _mShiftNeutral[1].text = cInput.GetText("shiftNeutral", 2);
        _msbLeft[0].text = cInput.GetText("sbLeft", 1);
        _msbLeft[1].text = cInput.GetText("sbLeft", 2);
        _msbRight[0].text = cInput.GetText("sbRight", 1);
        _msbRight[1].text = cInput.GetText("sbRight", 2);
    }

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps cInput's static event from calling
	/// updateKey on a disabled or destroyed instance. Without this subscription the overlay would
	/// never be hidden after a capture.
	/// </summary>
	void OnEnable() {
		// Installs the delegate
		cInput.OnKeyChanged += updateKey;
	}
	void OnDisable() {
		// Removes the delegate
		cInput.OnKeyChanged -= updateKey;
	}
	/// <summary>
	/// Runs whenever cInput reports a changed key, even one not started from this screen. It hides
	/// nothing itself; it only starts the delayed hide.
	/// </summary>
	void updateKey() {
		Debug.Log("update key setting");

		//waitScreen Coroutine
		StartCoroutine(waitScreenDelay());
	}

		//waitScreen
	IEnumerator waitScreenDelay() {
		// Each yield null waits one frame, so the overlay stays active for three more frames after
		// the change event. During those frames every setKey handler still returns early.
		yield return null;
		yield return null;
		yield return null;
		// This is the only place the overlay is turned off, so if a started capture never raises
		// OnKeyChanged, every binding button stays blocked.
		waitScreen.SetActive(false);
	}


	/// <summary>
	/// The sound plays before the unload starts. UnloadSceneAsync works by scene name, so this
	/// screen has to be loaded as a scene named keyAssign next to another scene; Unity does not
	/// unload the last loaded scene.
	/// </summary>
	public void unloadCurrentScene(){
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_OK);
		SceneManager.UnloadSceneAsync("keyAssign");
	}

	/// <summary>
	/// Restores cInput's default bindings for every action at once. The labels show them on the
	/// next Update. It ignores waitScreen, so it also runs while a capture is pending.
	/// </summary>
	public void resetKey(){
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ResetInputs();
	}


	/// <summary>
	/// Slot 1 handler for left. The early return keeps a second capture from starting while one is
	/// pending. The overlay is shown before ChangeKey is called, so the lock is already in place
	/// whatever cInput does next. The result shows up in _LturnVal[0] through Update.
	/// </summary>
	public void setKey01p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("left",1);
	}

	/// <summary>
	/// Slot 2 variant of the handler above. The captured input appears in _LturnVal[1].
	/// </summary>
	public void setKey01s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
			SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("left",2);
	}

		/// <summary>
		/// Same pattern for right. The p handler passes slot 1 and the s handler slot 2, read back
		/// into _RturnVal[0] and [1].
		/// </summary>
		public void setKey02p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("right",1);
	}

	public void setKey02s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("right",2);
	}

		/// <summary>
		/// brake pair, shown in _brakeVal.
		/// </summary>
		public void setKey03p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("brake",1);
	}

	public void setKey03s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("brake",2);
	}

			/// <summary>
			/// Latk pair. Every handler from here to the end of the file follows the same guard,
			/// overlay, sound and ChangeKey order; only the action name and slot differ.
			/// </summary>
			public void setKey04p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("Latk",1);
	}

	public void setKey04s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("Latk",2);
	}

				public void setKey05p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("Ratk",1);
	}

	public void setKey05s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("Ratk",2);
	}

					/// <summary>
					/// boost pair, shown in _bst.
					/// </summary>
					public void setKey06p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("boost",1);
	}

	public void setKey06s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("boost",2);
	}

						public void setKey07p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("sboost",1);
	}

	public void setKey07s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("sboost",2);
	}

						public void setKey08p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("override",1);
	}

	public void setKey08s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("override",2);
	}

							/// <summary>
							/// rs pair, shown in _rs.
							/// </summary>
							public void setKey09p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("rs",1);
	}

	public void setKey09s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("rs",2);
	}
		
							public void setKey10p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("rep",1);
	}

	public void setKey10s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("rep",2);
	}

							/// <summary>
							/// ast1 pair. The ast2 and ast3 pairs below follow the same numbering,
							/// 12 and 13.
							/// </summary>
							public void setKey11p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast1",1);
	}

	public void setKey11s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast1",2);
	}
		
							public void setKey12p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast2",1);
	}

	public void setKey12s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast2",2);
	}

							public void setKey13p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast3",1);
	}

	public void setKey13s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("ast3",2);
	}

							public void setKey14p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("back",1);
	}

	public void setKey14s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("back",2);
	}

	/// <summary>
	/// Written in compact form, but it behaves exactly like the longer handlers above. It captures
	/// camSwitch for slot 1.
	/// </summary>
	public void setKey15p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camSwitch",1);
	}
	public void setKey15s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camSwitch",2);
	}
	public void setKey16p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camLeft",1);
	}
	public void setKey16s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camLeft",2);
	}
	public void setKey17p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camRight",1);
	}
	public void setKey17s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camRight",2);
	}

	public void setKey18p(){
	}
	/// <summary>
	/// Uses the one-argument ChangeKey with no slot, matching the one-argument GetText that Update
	/// writes into _pause[1].
	/// </summary>
	public void setKey18s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("pause");
	}

	/// <summary>
	/// ui pair. Note the numbering: 19 and 20 are ui and css, while 21 and 22 are camUp and
	/// camDown.
	/// </summary>
	public void setKey19p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("ui",1);
	}
	public void setKey19s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("ui",2);
	}
	public void setKey20p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("css",1);
	}
	public void setKey20s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("css",2);
	}
	public void setKey21p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camUp",1);
	}
	public void setKey21s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camUp",2);
	}
	public void setKey22p(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camDown",1);
	}
	public void setKey22s(){
		if(waitScreen.activeInHierarchy){return;}
		waitScreen.SetActive(true);
		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);
		cInput.ChangeKey("camDown",2);
	}
	
		/// <summary>
		/// The C handlers drive the c-prefixed actions whose labels Update writes into the _cMov,
		/// _cRot, _cShot and _cSettings arrays.
		/// </summary>
		public void setKeyC01p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cleft",1);
	}

	public void setKeyC01s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cleft",2);
	}

		public void setKeyC02p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cright",1);
	}

	public void setKeyC02s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cright",2);
	}

		public void setKeyC03p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cup",1);
	}

	public void setKeyC03s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cup",2);
	}

			public void setKeyC04p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cdown",1);
	}

	public void setKeyC04s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cdown",2);
	}

				public void setKeyC05p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cforward",1);
	}

	public void setKeyC05s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cforward",2);
	}

					public void setKeyC06p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cback",1);
	}

	public void setKeyC06s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cback",2);
	}

						public void setKeyC07p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		// Both buttons of this row call the one-argument form, so either one starts the same crx+
		// capture, whose text appears only in _cRotXp[1]. The C08 to C10 pairs do the same for
		// crx-, cry+ and cry-.
		cInput.ChangeKey("crx+");
	}

	public void setKeyC07s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crx+");
	}

						public void setKeyC08p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crx-");
	}

	public void setKeyC08s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crx-");
	}

							public void setKeyC09p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cry+");
	}

	public void setKeyC09s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cry+");
	}
		
							public void setKeyC10p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cry-");
	}

	public void setKeyC10s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cry-");
	}

							public void setKeyC11p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		// crz+ goes back to separate slots 1 and 2, read into _cRotZp[0] and [1].
		cInput.ChangeKey("crz+",1);
	}

	public void setKeyC11s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crz+",2);
	}
		
							public void setKeyC12p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crz-",1);
	}

	public void setKeyC12s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("crz-",2);
	}

							public void setKeyC13p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		// cshot pair, shown in _cShot.
		cInput.ChangeKey("cshot",1);
	}

	public void setKeyC13s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("cshot",2);
	}

	public void setKeyC14p(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("csettings",1);
	}

	public void setKeyC14s(){
		if(waitScreen.activeInHierarchy){
			return;
		}
		waitScreen.SetActive(true);

		// ui [戻る]等のボタンSE
		SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

		cInput.ChangeKey("csettings");
	}

    /// <summary>
    /// The M handlers are not referenced by name elsewhere in this file's scene setup. GenerateUI
    /// attaches them to the buttons of the cloned rows: M01 to shiftUp, M02 to shiftDown, M03 to
    /// shiftNeutral.
    /// </summary>
    public void setKeyM01p(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftUp", 1);
    }

    public void setKeyM01s(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftUp", 2);
    }
    /// <summary>
    /// shiftDown pair, shown in the cloned row's labels held in _mShiftDown.
    /// </summary>
    public void setKeyM02p(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftDown", 1);
    }

    public void setKeyM02s(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftDown", 2);
    }
    /// <summary>
    /// shiftNeutral pair. Its cloned row sits third, below Shift Down.
    /// </summary>
    public void setKeyM03p(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftNeutral", 1);
    }

    public void setKeyM03s(){
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("shiftNeutral", 2);
    }
    /// <summary>
    /// ast4 pair, attached to the fourth cloned row, labelled Use Assist No. 4.
    /// </summary>
    public void setKeyM04p()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("ast4", 1);
    }

    public void setKeyM04s()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("ast4", 2);
    }

    /// <summary>
    /// Builds the extra rows only once, by cloning existing NGUI objects found through fixed
    /// hierarchy paths under UI Root/Panel/frame/Scroll View. If any path is missing, Find returns
    /// null and the call throws before _UIGenerated is set. The next Update then retries and clones
    /// again any rows made before the failure.
    /// </summary>
    private void GenerateUI()
    {
        if (!_UIGenerated)
        {
            // Renames the label inside the existing capture mode title row in place. The clone on
            // the next line starts from that text, and its own label is then set separately.
            GameObject.Find("UI Root/Panel/frame/Scroll View/capture mode title").transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Spectator Mode";
            // Instantiate with a parent puts the clone straight under the Scroll View. The rows
            // are placed 60 units apart starting at y = -1837: the title at -1837, Shift Up at
            // -1897, and so on down to Sideboost Right at -1837 - 7 × 60 = -2257.
            GameObject title = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/capture mode title"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            title.transform.localPosition = new Vector3(-14, -1837);
            // NGUI's UILocalize sets a label's text from a localization key, so it is removed to
            // keep the fixed English text written on the next line.
            Destroy(title.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            title.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Mod Key Assignment";
            // Every new binding row is a copy of the keys (20) row. The code relies on that row's
            // layout: child 0's first child holds the name label, and children 1 and 2 are the
            // slot 1 and slot 2 buttons, each with its label as child 0.
            GameObject RRGSMShiftUp = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            RRGSMShiftUp.transform.localPosition = new Vector3(-14, -1897);
            Destroy(RRGSMShiftUp.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            RRGSMShiftUp.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "RRGS-M Shift Up";
            // EventDelegate.Set clears the onClick list before adding, so the clone drops the
            // click handler it copied from the template row and calls only the M handler.
            EventDelegate.Set(RRGSMShiftUp.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM01p);
            EventDelegate.Set(RRGSMShiftUp.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM01s);
            // Index 0 is the slot 1 button's label and index 1 the slot 2 button's label, matching
            // the pair order Update writes into.
            _mShiftUp = new UILabel[] { RRGSMShiftUp.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), RRGSMShiftUp.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            GameObject RRGSMShiftDown = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            RRGSMShiftDown.transform.localPosition = new Vector3(-14, -1957);
            Destroy(RRGSMShiftDown.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            RRGSMShiftDown.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "RRGS-M Shift Down";
            EventDelegate.Set(RRGSMShiftDown.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM02p);
            EventDelegate.Set(RRGSMShiftDown.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM02s);
            _mShiftDown = new UILabel[] { RRGSMShiftDown.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), RRGSMShiftDown.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            GameObject RRGSMShiftNeutral = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            RRGSMShiftNeutral.transform.localPosition = new Vector3(-14, -2017);
            Destroy(RRGSMShiftNeutral.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            RRGSMShiftNeutral.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "RRGS-M Neutral";
            EventDelegate.Set(RRGSMShiftNeutral.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM03p);
            EventDelegate.Set(RRGSMShiftNeutral.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM03s);
            _mShiftNeutral = new UILabel[] { RRGSMShiftNeutral.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), RRGSMShiftNeutral.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            // The fourth row is labelled as assist 4 and wired to setKeyM04p and setKeyM04s, which
            // capture ast4.
            GameObject AssistNo4 = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            AssistNo4.transform.localPosition = new Vector3(-14, -2077);
            Destroy(AssistNo4.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            AssistNo4.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Use Assist No. 4";
            EventDelegate.Set(AssistNo4.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM04p);
            EventDelegate.Set(AssistNo4.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM04s);
            _mAst4 = new UILabel[] { AssistNo4.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), AssistNo4.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            GameObject AssistNo5 = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            AssistNo5.transform.localPosition = new Vector3(-14, -2137);
            Destroy(AssistNo5.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            AssistNo5.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Use Assist No. 5";
            EventDelegate.Set(AssistNo5.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM05p);
            EventDelegate.Set(AssistNo5.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM05s);
            _mAst5 = new UILabel[] { AssistNo5.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), AssistNo5.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            // Sideboost rows are wired to the M06 and M07 handlers, which capture sbLeft and
            // sbRight.
            GameObject SideboostLeft = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            SideboostLeft.transform.localPosition = new Vector3(-14, -2197);
            Destroy(SideboostLeft.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            SideboostLeft.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Sideboost Left";
            EventDelegate.Set(SideboostLeft.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM06p);
            EventDelegate.Set(SideboostLeft.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM06s);
            _msbLeft = new UILabel[] { SideboostLeft.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), SideboostLeft.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            GameObject SideboostRight = Instantiate(GameObject.Find("UI Root/Panel/frame/Scroll View/keys (20)"), GameObject.Find("UI Root/Panel/frame/Scroll View").transform);
            SideboostRight.transform.localPosition = new Vector3(-14, -2257);
            Destroy(SideboostRight.transform.GetChild(0).GetChild(0).GetComponent<UILocalize>());
            SideboostRight.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "Sideboost Right";
            EventDelegate.Set(SideboostRight.transform.GetChild(1).GetComponent<UIButton>().onClick, setKeyM07p);
            EventDelegate.Set(SideboostRight.transform.GetChild(2).GetComponent<UIButton>().onClick, setKeyM07s);
            _msbRight = new UILabel[] { SideboostRight.transform.GetChild(1).GetChild(0).GetComponent<UILabel>(), SideboostRight.transform.GetChild(2).GetChild(0).GetComponent<UILabel>() };
            // Set only after all seven rows are built and their label arrays assigned. From here
            // on, every later call skips the block.
            _UIGenerated = true;
        }
    }

    /// <summary>
    /// ast5 pair, attached by GenerateUI to the Use Assist No. 5 row. The result is shown through
    /// _mAst5.
    /// </summary>
    public void setKeyM05p()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("ast5", 1);
    }

    public void setKeyM05s()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("ast5", 2);
    }
    /// <summary>
    /// sbLeft pair, attached to the Sideboost Left row. The result is shown through _msbLeft.
    /// </summary>
    public void setKeyM06p()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("sbLeft", 1);
    }

    public void setKeyM06s()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("sbLeft", 2);
    }
    /// <summary>
    /// sbRight pair, attached to the Sideboost Right row, the last cloned row at y = -2257.
    /// </summary>
    public void setKeyM07p()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("sbRight", 1);
    }

    /// <summary>
    /// Slot 2 for sbRight. As in every handler, the overlay stays up until OnKeyChanged leads to
    /// waitScreenDelay.
    /// </summary>
    public void setKeyM07s()
    {
        if (waitScreen.activeInHierarchy)
        {
            return;
        }
        waitScreen.SetActive(true);

        // ui [戻る]等のボタンSE
        SoundManager.Instance.PlaySE(Constant.ME_SE_IDS.SE_CFM_CANCEL);

        cInput.ChangeKey("sbRight", 2);
    }
}
