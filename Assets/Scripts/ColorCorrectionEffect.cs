/*
 * Full-screen effect: each rendered frame is blitted through the inherited material with the ramp
 * texture bound as _RampTex.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase
{
    public Texture textureRamp;

    
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetTexture("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
    }
}
