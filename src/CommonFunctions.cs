/*
 * Shared helpers, held as one persistent instance through the Singleton base. They tint UI images
 * through material colors, swap sprites, classify the screen by aspect ratio, sign the angle
 * between two vectors, and read a camera's render target into a texture. Tinting runs from a panel
 * or button to its Image, then TintImage, TintMaterial and TintSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonFunctions : Singleton<CommonFunctions>
{
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
    }

    public void TintMaterial(Material material, Color[] colors)
    {
        // Only the first three entries are read, as the red, green and blue tints, so the array
        // must hold at least three.
        TintSprite(material, colors[0], colors[1], colors[2]);
    }

    public void TintSprite(Material material, Color redTint, Color greenTint, Color blueTint)
    {
        material.SetColor("_ColorRedTint", redTint);
        material.SetColor("_ColorGreenTint", greenTint);
        material.SetColor("_ColorBlueTint", blueTint);
    }

    public void TintPanel(GameObject panelObject, Color[] colors)
    {
        TintImage(panelObject.GetComponent<Image>(), colors);
    }

    public void TintButton(Button buttonObject, Color[] colors)
    {
        TintImage(buttonObject.GetComponent<Image>(), colors);
    }

    public void TintImage(Image image, Color[] colors)
    {
        // Tinting a copy leaves the original material, which other images may share, unchanged;
        // each call allocates a new material.
        Material newMat = new Material(image.material);
        Instance.TintMaterial(newMat, colors);

        //  Replace image material
        image.material = newMat;
    }

    public void ReplaceImageSprite(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void ReplacePanelSprite(GameObject panelObject, Sprite sprite)
    {
        ReplaceImageSprite(panelObject.GetComponent<Image>(), sprite);
    }

    public void ReplaceButtonSprite(Button buttonObject, Sprite sprite)
    {
        ReplaceImageSprite(buttonObject.GetComponent<Image>(), sprite);
    }

    public bool IsIPhoneX()
    {
        return false;
    }

    public bool IsTallDevice()
    {
        Debug.LogFormat("Screen width {0} x Screen height {1}", Screen.width, Screen.height);
        // This is width over height, so portrait screens give values below 1. A 1125x2436 screen
        // gives about 0.462 and counts as tall; 1080x1920 gives 0.5625 and does not.
        float aspect = (float)Screen.width / Screen.height;
        
        Debug.LogFormat("IsTallDevice() {0}/{1} = {2}", (float)Screen.width, (float)Screen.height, aspect);
        return aspect < 0.56f;
    }

    public bool IsWideDevice()
    {
        float aspect = (float)Screen.width / Screen.height;

        // A 1536x2048 screen gives 0.75 and passes the second test; 1200x1800 gives about 0.667
        // and passes only because its width reaches 1024.
        return (aspect >= 0.66f && Screen.width >= 1024) || aspect >= 0.74f; //iPad || Nexus 10
    }

    /// <summary>
    /// Both vectors must be unit length so the dot product stays within [-1, 1] for Acos. The angle
    /// is negated when direction has negative x: (0.6, 0, 0.8) against (0, 0, 1) gives 36.87, while
    /// (-0.6, 0, 0.8) gives -36.87.
    /// </summary>
    public float CalculateVectorAngle(Vector3 direction, Vector3 forward)
    {
        /// Angle in radians between the vectors    
        /// Angle in degrees    
        float angle = Mathf.Acos(Vector3.Dot(direction, forward)) * Mathf.Rad2Deg;
        if (direction.x < 0.0f)
            angle = -angle;

        return angle;
    }

    public Texture2D RenderToTexture(Camera renderCamera)
    {
        int width = renderCamera.targetTexture.width;
        int height = renderCamera.targetTexture.height;

        Texture2D screenshot = new Texture2D(width, height, TextureFormat.ARGB32, false);

        // The camera must have a target texture. ReadPixels copies from whichever render texture
        // is active, so it is set after rendering and cleared afterwards.
        renderCamera.Render();
        RenderTexture.active = renderCamera.targetTexture;
        screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshot.Apply();

        RenderTexture.active = null; //can help avoid errors 

        return screenshot;
    }

}
