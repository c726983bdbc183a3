/*
 * Declares option enums for bloom: tweak level, HDR mode and blend mode.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum TweakMode34
    {
        Basic,
        Complex,
    }

    public enum HDRBloomMode
    {
        Auto,
        On,
        Off
    }

    public enum BloomScreenBlendMode
    {
        Screen,
        Add,
    }
}
