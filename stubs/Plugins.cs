// Stand-ins for the camera rig and the inspector plug-in the scripts name: the virtual camera (a
// field type only), and SerializedMonoBehaviour, whose dictionary fields are read from the prefab
// file like any other.
namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour { }
}

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
}
