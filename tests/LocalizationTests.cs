/*
 * Checks how LocalizeText components take text, colour, font, size, offset and sprites from the
 * LocalizationManager's language data, falling back to the common data. It also checks what the
 * manager answers for a key found nowhere. The constructor runs one frame so every LocalizeText in
 * the scene has applied its data before a test reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : SceneTest
{
    public LocalizationTests()
    {
        Host.RunFrame();
    }

    [Fact]
    public void ATextTakesItsLanguageDataFallingBackToTheCommonData()
    {
        Assert.Equal("Object Maker", scene.title.text);
        Assert.Equal(new Color(1, 0.8f, 0), scene.title.color);
        Assert.Same(scene.language.commonFont, scene.title.font);
        Assert.Equal(48, scene.title.fontSize);
        Assert.Equal(new Vector3(0, -20, 0), scene.title.transform.localPosition);

        // The subtitle's text and font come from the common data, not from the language data that
        // served the title.
        Assert.Equal("Shape your own", scene.subtitle.text);
        Assert.Same(scene.common.commonFont, scene.subtitle.font);
        Assert.Equal(14, scene.subtitle.fontSize);

        var icon = new GameObject("Icon", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        icon.text = "*";
        icon.gameObject.SetActive(false);
        // The key is set while the object is inactive, so the component already holds it when
        // activation and the next frame apply the data.
        icon.gameObject.AddComponent<LocalizeText>().key = "icon";
        icon.gameObject.SetActive(true);
        Host.RunFrame();
        Assert.Equal("*", icon.text);
        Assert.Same(scene.language.fontAwesome, icon.font);

        // Blanking the colour and toggling the object shows that the data is applied again on
        // enable, not only on the first one.
        scene.title.color = new Color(0, 0, 0);
        scene.title.gameObject.SetActive(false);
        scene.title.gameObject.SetActive(true);
        Assert.Equal(new Color(1, 0.8f, 0), scene.title.color);
    }

    [Fact]
    public void AButtonTakesItsSpritesByButtonTypeAndItsColorBlock()
    {
        Assert.Same(scene.language.roundButton[0], scene.play.GetComponent<Image>().sprite);
        Assert.Same(scene.language.roundButton[1], scene.play.transform.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal(scene.language.buttonData[0].colorBlock, scene.play.colors);
    }

    [Fact]
    public void AnImageTakesSpriteColorAndOffset()
    {
        LocalizationImageData logo = scene.common.imageData[0];
        Assert.Same(logo.image, scene.logo.sprite);
        Assert.Equal(logo.color, scene.logo.color);
        Assert.Equal(new Vector3(0, 10, 0), scene.logo.transform.localPosition);
    }

    [Fact]
    public void AKeyFoundNowhereLogsTheErrorAndAnswersNullOrTheNormalFont()
    {
        Assert.Null(LocalizationManager.Instance.GetTextData("missing"));
        Assert.Null(LocalizationManager.Instance.GetImageData("missing"));
        // Each missing lookup writes its own error line to the console output that SceneTest
        // captures.
        Assert.Contains("Error: LocalizationManager LocalizationTextData key missing not found", output.ToString());
        Assert.Contains("Error: LocalizationManager LocalizationImageData key missing not found", output.ToString());

        Assert.Same(scene.common.commonFont, LocalizationManager.Instance.GetFontForTextDataKey("missing"));
        // With no common data, the font falls back one step further, to the language data's common
        // font.
        LocalizationManager.Instance.commonLocalizationData = null;
        Assert.Same(scene.language.commonFont, LocalizationManager.Instance.GetFontForTextDataKey("missing"));
    }

    [Fact]
    public void AManagerFoundByAnEarlierTextBeforeItsAwakeStays()
    {
        // The text is parented before the manager, so on activation it runs first and can find the
        // manager before the manager's Awake. Assert.True(manager) uses the engine's object truth
        // test, which fails if the manager destroyed itself as a duplicate.
        Host.Unload();
        var root = new GameObject("Scene");
        root.SetActive(false);
        var text = new GameObject("Title", typeof(RectTransform), typeof(Text));
        text.transform.SetParent(root.transform);
        text.AddComponent<LocalizeText>().key = "title";
        var managerObject = new GameObject("LocalizationManager");
        managerObject.transform.SetParent(root.transform);
        LocalizationManager manager = managerObject.AddComponent<LocalizationManager>();
        manager.localizationData = scene.language;

        root.SetActive(true);
        Assert.True(manager);
        Assert.Same(manager, LocalizationManager.Instance);
    }

    [Fact]
    public void TheFontFollowsFontTypeInTheDataTheKeyIsFoundIn()
    {
        // FontAwesome is set on the subtitle's common entry only. The title, found in the language
        // data, keeps that data's common font.
        scene.common.textData[1].fontType = LocalizationTextData.FontType.FontAwesome;
        Assert.Same(scene.common.fontAwesome, LocalizationManager.Instance.GetFontForTextDataKey("subtitle"));
        Assert.Same(scene.language.commonFont, LocalizationManager.Instance.GetFontForTextDataKey("title"));
    }
}
