/*
 * Sets particle emission rates from race status and machine speed. Index 0 shows damage and index
 * 5 gets no base rate. In status 2 the rate is velocity*rate*0.005+rate, so a velocity of 100 with
 * a rate of 20 gives 30. The pre-race branch uses a fixed velocity of 50 once 3.5 s pass after
 * start UI state 2. Status 4 sets fixed rates and needs at least six systems.
 */
using UnityEngine;

public class particleRateControler : MonoBehaviour {
	public ParticleSystem[] _particles; 
	public float[] _rates;	//速度変化量
	public Rigidbody _myRigid;
	private float _velocity;
	private float _timer;
	public float _damage;
	public machineStatus _status;
	// Use this for initialization
	void Start () {
		for(int i=0;i<_particles.Length;i++){
			_particles[i].emissionRate = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(commonVariables._cv_raceStatus == 1){
			if(commonVariables._raceStartUIstate >= 2){
				if(_timer > 3.5f){
					for(int i=1;i<_particles.Length;i++){
						if(i != 5){
							_particles[i].emissionRate = 50 * _rates[i] *0.005f + _rates[i];
						}else{
							_particles[i].emissionRate = 0;
						}
					}
				}else{
					_timer += Time.deltaTime;
				}
			}
		}else if(commonVariables._cv_raceStatus == 2){
			_velocity = _status._currentVelocity;
			for(int i=1;i<_particles.Length;i++){
				if(i != 5){
					_particles[i].emissionRate = _velocity * _rates[i] *0.005f + _rates[i];
				}else{
					_particles[i].emissionRate = _velocity * _rates[i] *0.005f;
				}
			}
			if(_damage < 0){
				_damage = 0;
				_particles[0].emissionRate = 0;
			}else if(_damage > 0){
				// Damage 100 emits at 2 and decays by dt*10 of itself each frame. It nears zero
				// but only drops to zero or below on a frame of at least 0.1 s, after which the
				// next frame clamps it to 0 and stops emission.
				_particles[0].emissionRate = _damage * 0.02f;
				_damage -= Time.deltaTime * _damage * 10;
			}
		}else if(commonVariables._cv_raceStatus == 4){
			_particles[1].gameObject.SetActive(true);
			_particles[2].gameObject.SetActive(true);
			_particles[0].emissionRate = 0;
			_particles[1].emissionRate = 20;
			_particles[2].emissionRate = 30;
			_particles[3].emissionRate = 80;
			_particles[4].emissionRate = 0;
			_particles[5].emissionRate = 0;
		}
	}

}
