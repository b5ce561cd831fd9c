// Stand-in for Unity's Animator: parameters, layer weights and the state each layer plays are kept;
// no clips are here, so every state counts as one second long and its normalized time runs on with
// game time times speed while the Animator is enabled and active. Nothing is posed. The legacy
// Animation component is an empty shell.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct AnimatorStateInfo
	{
		public string name { get; internal set; }

		public float normalizedTime { get; internal set; }

	}

	public partial class Animator : Behaviour
	{
		public static float StateLength = 1f;//seconds per state, for every state (there are no clips)

		private sealed class LayerState
		{
			public string Name = "";

			public float NormalizedTime;
		}

		private float _speed = 1f;

		[NonSerialized]
		private bool _stopped;

		private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		private readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

		private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();

		private readonly Dictionary<int, LayerState> _layers = new Dictionary<int, LayerState>();

		[NonSerialized]
		private float _lastTime = Time.time;

		public float speed
		{
			get { return _speed; }
			set
			{
				Advance();
				_speed = value;
			}
		}

		public void SetBool(string name, bool value)
		{
			_bools[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			_floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return _floats.TryGetValue(name, out float v) ? v : 0f;
		}

		public void SetInteger(string name, int value)
		{
			_ints[name] = value;
		}

		public int GetInteger(string name)
		{
			return _ints.TryGetValue(name, out int v) ? v : 0;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			_layerWeights[layerIndex] = weight;
		}

		public float GetLayerWeight(int layerIndex)
		{
			return _layerWeights.TryGetValue(layerIndex, out float w) ? w : (layerIndex == 0 ? 1f : 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			LayerState state = Layer(layer < 0 ? 0 : layer);
			_stopped = false;
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (state.Name == stateName)
				{
					return;
				}
				normalizedTime = 0f;
			}
			state.Name = stateName;
			state.NormalizedTime = normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			//no blending here: the target state starts at once
			Play(stateName, layer, normalizedTime);
		}

		public void Stop()
		{
			Advance();
			_stopped = true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState state = Layer(layerIndex);
			return new AnimatorStateInfo { name = state.Name, normalizedTime = state.NormalizedTime };
		}

		private LayerState Layer(int index)
		{
			Advance();
			if (!_layers.TryGetValue(index, out LayerState state))
			{
				state = new LayerState();
				_layers[index] = state;
			}
			return state;
		}

		//brings every layer's time up to the current game time; the Animator's enabled state and speed
		//at the time of the call stand for the whole interval since the previous call
		private void Advance()
		{
			float now = Time.time;
			float elapsed = now - _lastTime;
			_lastTime = now;
			if (elapsed <= 0f || _stopped || !isActiveAndEnabled || StateLength <= 0f)
			{
				return;
			}
			foreach (LayerState state in _layers.Values)
			{
				state.NormalizedTime += elapsed * _speed / StateLength;
			}
		}
	}

	public partial class Animation : Behaviour
	{
	}
}
