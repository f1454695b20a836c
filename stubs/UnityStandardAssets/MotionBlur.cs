// Stand-in for the engine's standard-assets motion blur camera effect; it renders nothing here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour
    {
        public float blurAmount;
    }
}
