/*
 * Serializable per-surface settings that pair a physics material and tire effect objects with a
 * surface type, grip and drag.
 */
using UnityEngine;

namespace EVP{
	
	[System.Serializable]
	public class GroundMaterial{

		public enum SurfaceType{Hard,Soft};

		public PhysicMaterial physicMaterial;
		public TireMarksRenderer marksRenderer;
		public TireParticleEmitter particleEmitter;

		public SurfaceType surfaceType = SurfaceType.Hard;
		public float grip = 1f;
		public float drag = 0.1f;
	}

}
