// Stand-ins for the camera rig and inspector plug-ins the scripts name: Cinemachine's
// CinemachineVirtualCamera (a field type only) and Sirenix.OdinInspector's
// SerializedMonoBehaviour, whose dictionary fields are read from the prefab file like any other.
namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour { }
}

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
}
