// Stand-in for priritor_Kit's pinch-to-zoom camera script: the scripts only switch it on and off (enabled).
using UnityEngine;

namespace priritor_Kit
{
    public class PinchToZoomCamera2DTK : MonoBehaviour { }
}
