// Stand-ins for Unity's Standard Assets (not rebuilt): the motion blur image effect keeps its state, nothing is
// drawn; the third-person controls and the auto camera, which the scripts find by name only, are plain.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : MonoBehaviour { public float blurAmount = 0.8f; }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonUserControl : MonoBehaviour { }
	public class ThirdPersonCharacter : MonoBehaviour { }
}

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour { }
}
