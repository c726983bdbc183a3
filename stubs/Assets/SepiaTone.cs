// Third-party asset stand-in: Unity Standard Assets' SepiaTone image effect. Nothing is drawn; the
// scripts only switch it on and off through the inherited `enabled`.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class SepiaTone : MonoBehaviour { }
}
