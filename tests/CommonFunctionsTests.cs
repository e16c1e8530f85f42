/*
 * Checks the shared helpers of CommonFunctions.Instance against the scene SceneTest builds: image
 * tinting and sprite swaps, layout at three screen shapes, signed vector angles and camera
 * capture. The resolution test rebuilds the scene itself, so its layout is read at the screen size
 * it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CommonFunctionsTests : SceneTest
{
    [Fact]
    public void TintImageCopiesTheMaterialAndSpritesAreReplaced()
    {
        Image image = scene.logo;
        Material original = image.material;
        CommonFunctions.Instance.TintImage(image, scene.tints);

        // TintImage must give the image a material of its own. The three tints land on the new
        // one, while the original still reads default(Color), so images sharing it stay untinted.
        Assert.NotSame(original, image.material);
        Assert.Equal(scene.tints, new[] { image.material.GetColor("_ColorRedTint"), image.material.GetColor("_ColorGreenTint"), image.material.GetColor("_ColorBlueTint") });
        Assert.Equal(default(Color), original.GetColor("_ColorRedTint"));

        Sprite sprite = scene.parts[0].patternSprite;
        CommonFunctions.Instance.ReplaceButtonSprite(scene.play, sprite);
        Assert.Same(sprite, scene.play.GetComponent<Image>().sprite);
        CommonFunctions.Instance.ReplacePanelSprite(scene.header, sprite);
        Assert.Same(sprite, scene.header.GetComponent<Image>().sprite);
    }

    [Theory]
    [InlineData(1080, 2340, true, false)]
    [InlineData(1080, 1920, false, false)]
    [InlineData(1536, 2048, false, true)]
    public void ScreenShapeMovesOrScalesOnlyOnSuchScreens(int width, int height, bool tall, bool wide)
    {
        // Unload comes before SetResolution and the new Scene, so one frame lays the scene out at
        // the new size. 2340/1080 ≈ 2.17 counts as tall, 2048/1536 ≈ 1.33 as wide, and 1920/1080 ≈
        // 1.78 as neither.
        Host.Unload();
        Screen.SetResolution(width, height, true);
        scene = new Scene();
        Host.RunFrame();

        Assert.Equal(tall, CommonFunctions.Instance.IsTallDevice());
        Assert.Equal(wide, CommonFunctions.Instance.IsWideDevice());
        Assert.Equal(tall ? 800 : 900, scene.header.transform.localPosition.y);
        Assert.Equal(wide ? new Vector3(0.85f, 0.85f, 1) : Vector3.one, scene.playArea.transform.localScale);
        Assert.Equal(wide ? -50 : 0, scene.playArea.transform.localPosition.y);
    }

    [Fact]
    public void AngleIsSignedAndCaptureMatchesTheCameraTarget()
    {
        // A positive angle turns counter-clockwise from the first vector to the second. (1,0) to
        // (0,1) gives +90, and the turn from 225° to 90° gives -135. The last argument is the
        // decimal precision.
        Assert.Equal(90f, CommonFunctions.Instance.CalculateVectorAngle(new Vector3(1, 0, 0), new Vector3(0, 1, 0)), 3);
        Assert.Equal(-135f, CommonFunctions.Instance.CalculateVectorAngle(new Vector3(-0.70710677f, -0.70710677f, 0), new Vector3(0, 1, 0)), 3);

        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.targetTexture = new RenderTexture(64, 32, 24);
        Texture2D capture = CommonFunctions.Instance.RenderToTexture(camera);
        Assert.Equal(new[] { 64, 32 }, new[] { capture.width, capture.height });
        Assert.Null(RenderTexture.active);
    }
}
