/*
 * Shows shield, energy and override gauges and three error icons for whatever
 * commonVariables._lockTarget points at when the panel is enabled. OnEnable binds to a machine's
 * machineStatus and statusManagement, or to a breakableObject when _breakableObj is set, and fills
 * the bars at once; Update then eases the machine bars toward the live values.
 */
using UnityEngine;

public class moreInfomationAstUI : MonoBehaviour {

	public UISprite _shield;
	public UISprite _energy;
	public UISprite _override;
	private machineStatus _status;
	private statusManagement _sManage;

	public TweenAlpha _orTw;

	public GameObject _errBst;
	public GameObject _errDam;
	public GameObject _errOr;

	public bool _breakableObj;
	breakableObject _bo;

	void Update ()
	{
		if(_status != null)
		{
			float tShieldVal = (float)_status._currentHealth / (float)_status._maxHealth;
			// With t = 0.5 × deltaTime only about 0.8% of the gap closes per frame at 60 fps, so
			// the bars drift slowly.
			_shield.fillAmount = Mathf.Lerp(_shield.fillAmount, tShieldVal, 0.5f * Time.deltaTime);
			
			
			float tCurEn = _status._currentEnergy / _status._maxEnergy;
			_energy.fillAmount = Mathf.Lerp(_energy.fillAmount, tCurEn, 0.5f * Time.deltaTime);

			// The override gauge runs from 0 to 100, so dividing by 100 maps it to a fill amount.
			float tCurOr = _status._currentOrGage / 100;
			_override.fillAmount = Mathf.Lerp(_override.fillAmount, tCurOr, 0.5f * Time.deltaTime);

			if(_status._enabledOverride)
			{
				_orTw.enabled = true;
			}
			else
			{
				_orTw.enabled = false;
				_override.alpha = 1f;
			}

			// Each error icon stays visible while its timer is above zero; a statusManagement must
			// exist whenever machineStatus does.
			if(_sManage._errBstTimer > 0)
				_errBst.SetActive(true);
			else
				_errBst.SetActive(false);

			if(_sManage._errDamTimer > 0)
				_errDam.SetActive(true);
			else
				_errDam.SetActive(false);

			if(_sManage._errOrTimer > 0)
				_errOr.SetActive(true);
			else
				_errOr.SetActive(false);
		}

		if(_bo != null)
		{
			float tShieldVal = (float)_bo._currentHealth / (float)_bo._maxHealth;
			// The breakable object's bar is set directly, without easing.
			_shield.fillAmount = tShieldVal;
		}
	}

	void OnEnable()
	{
		if(!_breakableObj)
		{
			// commonVariables._lockTarget must be non-null when the panel is enabled.
			_status = commonVariables._lockTarget.GetComponent<machineStatus>();
			_sManage = commonVariables._lockTarget.GetComponent<statusManagement>();

			if(_status != null)
			{
				float tShieldVal = (float)_status._currentHealth / (float)_status._maxHealth;
				_shield.fillAmount = tShieldVal;
				
				float tCurEn = _status._currentEnergy / _status._maxEnergy;
				_energy.fillAmount = tCurEn;

				float tCurOr = _status._currentOrGage / 100;
				_override.fillAmount = tCurOr;

				_orTw.enabled = false;
				_override.alpha = 1f;
			}
		}
		else
		{
			_bo = commonVariables._lockTarget.GetComponent<breakableObject>();
			float tShieldVal = (float)_bo._currentHealth / (float)_bo._maxHealth;
			_shield.fillAmount = tShieldVal;
		}
	}
}
