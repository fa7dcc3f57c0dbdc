/*
 * The two ambient occlusion methods, numbered 0 and 1, for post-processing.
 */
namespace UnityEngine.Rendering.PostProcessing
{
    public enum AmbientOcclusionMode
    {
        ScalableAmbientObscurance = 0,
        MultiScaleVolumetricObscurance = 1
    }
}
