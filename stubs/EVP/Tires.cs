// Stand-ins for the vehicle kit's tire marks and tire particles: GroundMaterial only names their types.
using UnityEngine;

namespace EVP {

	public class TireMarksRenderer : MonoBehaviour { }

	public class TireParticleEmitter : MonoBehaviour { }
}
