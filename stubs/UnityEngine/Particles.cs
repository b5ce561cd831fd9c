// Stand-in for Unity's ParticleSystem (play state, emitted particles that live for their start lifetime,
// and the main and emission modules as views on the system's stored settings) and TrailRenderer.
// Nothing is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

	public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

	public partial class ParticleSystem : Component
	{
		public partial struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode;

			public float constantMin;

			public float constantMax;

			public MinMaxCurve(float constant)
			{
				mode = ParticleSystemCurveMode.Constant;
				constantMin = constant;
				constantMax = constant;
			}

			public float constant
			{
				get { return constantMax; }
				set { constantMax = value; }
			}

		}

		public partial struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode;

			public Color colorMin;

			public Color colorMax;

			public MinMaxGradient(Color color)
			{
				mode = ParticleSystemGradientMode.Color;
				colorMin = color;
				colorMax = color;
			}

			public MinMaxGradient(Color min, Color max)
			{
				mode = ParticleSystemGradientMode.TwoColors;
				colorMin = min;
				colorMax = max;
			}

			public Color color
			{
				get { return colorMax; }
				set { colorMax = value; }
			}

		}

		public partial struct MainModule
		{
			private readonly ParticleSystem _system;

			internal MainModule(ParticleSystem system)
			{
				_system = system;
			}

			public MinMaxGradient startColor
			{
				get { return _system._startColor; }
				set { _system._startColor = value; }
			}

		}

		public partial struct EmissionModule
		{
		}

		private MinMaxGradient _startColor = new MinMaxGradient(Color.white);

		private MinMaxCurve _startLifetime = new MinMaxCurve(5f);

		private bool _emissionEnabled = true;

		private MinMaxCurve _rateOverTime = new MinMaxCurve(10f);

		[NonSerialized]
		private bool _playing;

		//particles made by Emit: when and how many
		[NonSerialized]
		private List<(float time, int count)> _emitted = new List<(float, int)>();

		public MainModule main => new MainModule(this);

		public float emissionRate
		{
			get { return _rateOverTime.constant; }
			set { _rateOverTime = new MinMaxCurve(value); }
		}

		public bool enableEmission
		{
			get { return _emissionEnabled; }
			set { _emissionEnabled = value; }
		}

		public bool isPlaying => _playing;

		public int particleCount
		{
			get
			{
				float lifetime = _startLifetime.constantMax;
				_emitted.RemoveAll(e => Time.time - e.time >= lifetime);
				int count = 0;
				foreach ((float time, int n) in _emitted)
				{
					count += n;
				}
				return count;
			}
		}

		public void Play()
		{
			Play(true);
		}

		/// <summary>
		/// Only the play flag is set. Unlike Unity, a playing system emits nothing over time, so
		/// particleCount counts just the particles from Emit, each kept for the start lifetime's
		/// upper constant.
		/// </summary>
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps._playing = true;
			}
		}

		public void Emit(int count)
		{
			if (count > 0)
			{
				_emitted.Add((Time.time, count));
			}
		}

		private IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	public partial class TrailRenderer : Renderer
	{
		public float time = 5f;

	}
}
