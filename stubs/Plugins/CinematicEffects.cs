// Stand-in for Unity's Cinematic Image Effects: the four camera effect components, switched by enabled.
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
	public class AmbientOcclusion : MonoBehaviour { }

	public class Bloom : MonoBehaviour { }

	public class DepthOfField : MonoBehaviour { }

	public class AntiAliasing : MonoBehaviour { }
}
