// Stand-in for CameraFilterPack_Blur_BlurHole, an image effect on the camera: a component that can
// be enabled and disabled; it renders nothing.
using UnityEngine;

public class CameraFilterPack_Blur_BlurHole : MonoBehaviour
{
}
