/*
 * Applies a full-screen film look as an image effect that also runs in edit mode. Each frame is
 * blitted through a material built from the assigned shader and given the vignette, chromatic,
 * distortion and scale values, plus any scanline, dirt and reflection textures that are assigned.
 * The material is created lazily on first use and destroyed in OnDisable. Start disables the
 * component when image effects or the shader are unsupported.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FilmEffect : MonoBehaviour
{
    [SerializeField]
    private float vignetteAmount = 1.0f;
    [SerializeField]
    private float scanlinesAmount = 0.4f;
    [SerializeField]
    private float dirtAmount = 0.3f;
    [SerializeField]
    private float reflectionAmount = 1.0f;
    [SerializeField]
    private float chromaticOffset = 1.0f;
    [SerializeField]
    private Shader curShader;
    [SerializeField]
    private Texture2D vignetteTexture;
    [SerializeField]
    private Texture2D scanlinesTexture;
    [SerializeField]
    private Texture2D dirtTexture;
    [SerializeField]
    private RenderTexture reflectionTexture;
    [SerializeField]
    private float distortion;
    [SerializeField]
    private float scale;
    private Material curMaterial;
    private float randomValue;

    public float VignetteIntensity { get { return vignetteAmount; } set { vignetteAmount = value; } }
    public float ChromaticAbberation { get { return chromaticOffset; } set { chromaticOffset = value; } }
    public float DirtAmount { get { return dirtAmount; } set { dirtAmount = value; } }
    public float ReflectionAmount { get { return reflectionAmount; } set { reflectionAmount = value; } }

    Material material
    {
        get
        {
            if (curMaterial == null)
            {
                curMaterial = new Material(curShader);
                // HideAndDontSave keeps this runtime material out of the hierarchy and out of
                // saved scenes, so it must be destroyed by hand in OnDisable.
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }
    }

    void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!curShader || !curShader.isSupported)
        {
            enabled = false;
            return;
        }
    }

    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (curShader != null)
        {
            material.SetFloat("_VignetteAmount", vignetteAmount);
            material.SetFloat("_ChromaticAberration", chromaticOffset);
            material.SetFloat("_Distortion", distortion);
            material.SetFloat("_Scale", scale);

            // A texture and its amount are set only when that texture is assigned, so for a
            // missing texture the material keeps whatever value it last received.
            if (vignetteTexture != null)
                material.SetTexture("_VignetteTex", vignetteTexture);
            if (scanlinesTexture != null)
            {
                material.SetTexture("_ScanlinesTex", scanlinesTexture);
                material.SetFloat("_ScanlinesAmount", scanlinesAmount);
            }
            if (dirtTexture != null)
            {
                material.SetTexture("_DirtTex", dirtTexture);
                material.SetFloat("_DirtAmount", dirtAmount);
            }
            if (reflectionTexture != null)
            {
                material.SetTexture("_ReflectionTex", reflectionTexture);
                material.SetFloat("_ReflectionAmount", reflectionAmount);
            }

            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            // Without a shader the frame is copied unchanged, so the camera output still reaches
            // the destination.
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping every frame keeps values set through VignetteIntensity or the inspector between
        // 0 and 1.5, e.g. 2 becomes 1.5; the other amounts are not clamped.
        vignetteAmount = Mathf.Clamp(vignetteAmount, 0.0f, 1.5f);
    }

    void OnDisable()
    {
        if (curMaterial)
        {
            DestroyImmediate(curMaterial);
        }
    }
}
