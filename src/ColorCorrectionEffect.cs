/*
 * Image effect that passes textureRamp to the base class's material as _RampTex and renders the
 * camera image through that material, in edit mode as well.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Color Adjustments/Color Correction (Ramp)")]
[ExecuteInEditMode]
public class ColorCorrectionEffect : ImageEffectBase
{
    public Texture textureRamp;

    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        material.SetTexture("_RampTex", textureRamp);
        Graphics.Blit (source, destination, material);
    }
}
