// Stand-in for the engine's legacy particles: ParticleEmitter and ParticleAnimator. No particle is
// drawn; the emitter and animator keep the settings the game gives them.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		private bool _emit = true;
		private float _minEmission = 50f;
		private float _maxEmission = 50f;
		private float _minSize = 0.1f;
		private float _maxSize = 0.1f;
		private Vector3 _localVelocity = Vector3.zero;

		public ParticleEmitter() { }

		// Whether particles are emitted continuously.
		public bool emit
		{
			get { return _emit; }
			set { _emit = value; }
		}

		// Particles emitted per second, at least and at most.
		public float minEmission
		{
			get { return _minEmission; }
			set { _minEmission = value; }
		}

		public float maxEmission
		{
			get { return _maxEmission; }
			set { _maxEmission = value; }
		}

		public float minSize
		{
			get { return _minSize; }
			set { _minSize = value; }
		}

		public float maxSize
		{
			get { return _maxSize; }
			set { _maxSize = value; }
		}

		public Vector3 localVelocity
		{
			get { return _localVelocity; }
			set { _localVelocity = value; }
		}
	}

	public class ParticleAnimator : Component
	{
		private float _damping = 1f;

		public ParticleAnimator() { }

		// How much of their speed the particles keep each second (1 keeps it all).
		public float damping
		{
			get { return _damping; }
			set { _damping = value; }
		}
	}
}
