/*
 * Wires up the example game. The scene has a localization manager with a language set and a common
 * set, sound and music managers, and a header of localized texts and a logo. It also has a play
 * area holding an ObjectMaker, which is given its areas, colour groups, slider template and three
 * parts, plus buttons under the root that call the managers and SELRETECCapsule. Add and Tap make
 * every object with a RectTransform under a given parent, while Blank, Blanks, Clip, Block, Fill
 * and Part make the placeholder assets and settings. Every field is set while the root is
 * inactive; activating the root then wakes all behaviours together, and only after that are
 * maker.Init, SetSoundData and the tinting called.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scene as Unity would load it, built in code: every object gets its components and
/// inspector values while the root is inactive, then the root is activated and the start runs.
/// Art and audio are blank placeholders.
/// </summary>
public class Scene
{
    public readonly GameObject root = new GameObject("Scene");
    public readonly ObjectMaker maker;
    public readonly ObjectMakerPart[] parts;
    public readonly ObjectMakerColorGroups colorGroups = ScriptableObject.CreateInstance<ObjectMakerColorGroups>();
    public readonly LocalizationData language = ScriptableObject.CreateInstance<LocalizationData>();
    public readonly CommonLocalizationData common = ScriptableObject.CreateInstance<CommonLocalizationData>();
    public readonly Text title, subtitle;
    public readonly Button play;
    public readonly Image logo;
    public readonly CommonSoundData soundData = ScriptableObject.CreateInstance<CommonSoundData>();
    public readonly MusicManager music;
    public readonly CommonAppData appData = ScriptableObject.CreateInstance<CommonAppData>();
    public readonly GameObject header, playArea;
    public readonly Color[] tints = { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.9f, 0.2f), new Color(0.2f, 0.2f, 0.9f) };
    /// <summary>
    /// Number of Music taps so far, starting at 0.
    /// </summary>
    int track;

    public Scene()
    {
        // With the root inactive, AddComponent wakes nothing, so no Awake or OnEnable can read a
        // field before the lines below have set it.
        root.SetActive(false);

        GameObject manager = Add("LocalizationManager", root);
        language.name = "English";
        // Fill sets fonts and pairs of button sprites named after the set, for example English
        // Sans and English Special 1 and 2.
        Fill(language, "English");
        // title is given in both sets with different texts. subtitle, close and logo appear only
        // in the common set, and icon and play only in this one. The icon entry has empty text and
        // the FontAwesome font type.
        language.textData = new[] {
            new LocalizationTextData("title", "Object Maker") { color = new Color(1, 0.8f, 0), fontSize = 48, offset = new Vector3(0, -20, 0) },
            new LocalizationTextData("icon", "") { color = Color.white, fontType = LocalizationTextData.FontType.FontAwesome } };
        language.buttonData = new[] { new LocalizationButtonData("play") { buttonType = LocalizationButtonData.ButtonType.Round, colorBlock = Block(0.8f) } };
        // An empty array, not null; the only image key, logo, is in the common set.
        language.imageData = new LocalizationImageData[0];
        Fill(common, "Common");
        common.textData = new[] {
            new LocalizationTextData("title", "Maker") { color = Color.white },
            new LocalizationTextData("subtitle", "Shape your own") { color = new Color(0.5f, 0.5f, 0.5f) } };
        common.buttonData = new[] { new LocalizationButtonData("close") { buttonType = LocalizationButtonData.ButtonType.Square, colorBlock = Block(0.6f) } };
        common.imageData = new[] { new LocalizationImageData("logo") { image = Blank("Common Logo"), color = new Color(1, 1, 1, 0.5f), offset = new Vector3(0, 10, 0) } };
        // Both sets are assigned before activation, so they are already in place when the root is
        // activated and the manager wakes.
        LocalizationManager localization = manager.AddComponent<LocalizationManager>();
        localization.localizationData = language;
        localization.commonLocalizationData = common;

        GameObject sound = Add("SoundManager", root, typeof(AudioSource));
        // Splash goes into soundData, which reaches SoundManager only through SetSoundData after
        // activation; Click is set directly on gameSounds.
        soundData.sfx = new[] { new SoundData { name = "Splash", sound = Clip("Splash") } };
        sound.AddComponent<SoundManager>().gameSounds = new[] { new SoundData { name = "Click", sound = Clip("Click") } };
        music = Add("MusicManager", root).AddComponent<MusicManager>();
        // Each of the two sources sits on its own child of the music manager, next to two
        // snapshots and two clips; the Music button passes indices 0 and 1.
        music.audioSources = new[] { Add("Music A", music.gameObject, typeof(AudioSource)).GetComponent<AudioSource>(), Add("Music B", music.gameObject, typeof(AudioSource)).GetComponent<AudioSource>() };
        music.audioMixerSnapshots = new[] { new AudioMixerSnapshot { name = "Calm" }, new AudioMixerSnapshot { name = "Action" } };
        music.audioClips = new[] { Clip("Theme"), Clip("Boss") };

        header = Add("Header", root, typeof(Image), typeof(NotchOffset));
        // The header sits 900 up from the root. Its Title, Subtitle and Logo each get a localize
        // component keyed to an entry above.
        header.transform.localPosition = new Vector3(0, 900, 0);
        title = Add("Title", header, typeof(Text)).GetComponent<Text>();
        title.gameObject.AddComponent<LocalizeText>().key = "title";
        subtitle = Add("Subtitle", header, typeof(Text)).GetComponent<Text>();
        subtitle.gameObject.AddComponent<LocalizeText>().key = "subtitle";
        logo = Add("Logo", header, typeof(Image)).GetComponent<Image>();
        logo.gameObject.AddComponent<LocalizeImage>().key = "logo";

        playArea = Add("Play Area", root, typeof(ScaleForWideDevice));
        playArea.GetComponent<ScaleForWideDevice>().yOffset = 50;
        GameObject makerObject = Add("Object Maker", playArea, typeof(Image));
        maker = makerObject.AddComponent<ObjectMaker>();
        // The three areas are children of the maker's own object, so they become active with it.
        maker.buttonArea = Add("Buttons", makerObject);
        maker.sliderArea = Add("Sliders", makerObject);
        maker.objectContainer = Add("Objects", makerObject);
        maker.colorGroups = colorGroups;
        // Two colour groups of four colours each for the maker; Eyes gets its own three-colour
        // group below.
        colorGroups.colorGroups = new[] {
            new ObjectMakerColorGroup { colors = new[] { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0.5f, 0.25f, 0) } },
            new ObjectMakerColorGroup { colors = new[] { new Color(0, 0, 1), new Color(0, 1, 1), new Color(0, 1, 0), new Color(0.5f, 0, 1) } } };
        // Slider names follow the declaration order of ObjectMaker.SliderType.
        maker.sliderNames = Enum.GetNames(typeof(ObjectMaker.SliderType));

        GameObject prefabs = Add("Prefabs", root);
        // Inactive, so the Part Button and Slider templates are never shown or woken with the
        // root. Their own activeSelf stays true, so a copy made with Instantiate is active.
        prefabs.SetActive(false);
        GameObject partButton = Add("Part Button", prefabs, typeof(Image), typeof(Button));
        Add("Label", partButton, typeof(Text));
        maker.sliderObject = Add("Slider", prefabs, typeof(Slider));
        Add("Label", maker.sliderObject, typeof(Text));
        ObjectMakerColorGroup eyeColors = new ObjectMakerColorGroup { colors = new[] { Color.white, new Color(0, 0, 0), new Color(0.3f, 0.6f, 1) } };
        // Each part gets eight slider flags: Body has all on, Fins has the last two off and Eyes
        // the last one off. Body sits at the zero body position, only Eyes has a colour group, and
        // all three share the Part Button template.
        parts = new[] {
            Part("Body", partButton, new Vector4(), null, true, true, true, true, true, true, true, true),
            Part("Fins", partButton, new Vector4(-1, -0.5f, 1, 0.5f), null, true, true, true, true, true, true, false, false),
            Part("Eyes", partButton, new Vector4(-0.5f, 0, 0.5f, 1), eyeColors, true, true, true, true, true, true, true, false) };
        maker.objectPart = parts;
        // One SpriteRenderer object per part under Objects, in the same order as parts and named
        // after each part.
        maker.objectSprites = parts.Select(p => Add(p.partName, maker.objectContainer, typeof(SpriteRenderer))).ToArray();

        Tap("Randomize", makerObject, maker.Randomize);
        // The Save button calls TestSliderStringValues.
        Tap("Save", makerObject, maker.TestSliderStringValues);
        play = Tap("Play", makerObject, () => Debug.Log("Play")).GetComponent<Button>();
        play.gameObject.AddComponent<LocalizeButton>().key = "play";
        // The Overlay image is a child of the Play button and is tagged Overlay.
        Add("Overlay", play.gameObject, typeof(Image)).tag = "Overlay";

        Tap("Sound", root, () => SoundManager.Instance.PlaySound("Click"));
        Tap("Effect", root, () => SoundManager.Instance.PlaySFX("Splash"));
        // The first argument reads track before the increment and the second reads it after, so
        // taps give (0, 1), then (1, 0), then (0, 1) again.
        Tap("Music", root, () => MusicManager.Instance.PlayMusic(track++ % 2, track % 2));
        Tap("Mute", root, () => MusicManager.Instance.Mute(true));

        // Program reads appData only after the constructor returns, so these ids are set before
        // SELRETECCapsule.Instance.Init sees them.
        appData.appID_iOS = "1000000001";
        appData.adMobAppID = "example-admob-app";
        appData.bannerID = "example-banner";
        appData.interstitialID = "example-interstitial";
        Tap("Banner", root, () => SELRETECCapsule.Instance.ShowBanner());
        Tap("HideBanner", root, () => SELRETECCapsule.Instance.HideBanner());
        Tap("Interstitial", root, () => Debug.Log("Interstitial shown: " + SELRETECCapsule.Instance.ShowInterstitial()));
        Tap("Video", root, () => SELRETECCapsule.Instance.ShowRewardBasedVideo("example-rewarded"));
        // Made without an action, because the listener is a method of a component that must first
        // be added to the button's own object.
        GameObject email = Tap("Email", root, null);
        email.GetComponent<Button>().onClick.AddListener(email.AddComponent<SendEmail>().EmailUs);
        GameObject privacy = Tap("Privacy", root, null);
        privacy.GetComponent<Button>().onClick.AddListener(privacy.AddComponent<PrivacyPolicy>().GoToPrivacyPolicy);

        // Wakes the tree in creation order: the root's components first, then each active child
        // and its children, skipping the inactive Prefabs.
        root.SetActive(true);

        // The game's start.
        maker.Init();
        SoundManager.Instance.SetSoundData(soundData);
        CommonFunctions.Instance.TintPanel(makerObject, tints);
        // Runs after maker.Init, so any button Init has placed under the maker's object is tinted
        // too. The buttons made directly under the root are not under that object and stay
        // untinted.
        foreach (Button button in makerObject.GetComponentsInChildren<Button>())
            CommonFunctions.Instance.TintButton(button, tints);
    }

    static GameObject Add(string name, GameObject parent, params Type[] components)
    {
        // RectTransform is put first, so GameObject makes it the object's transform and every
        // object built here has one.
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Tap(string name, GameObject parent, UnityAction action)
    {
        // Every button also gets an Image. A null action leaves onClick empty for the caller to
        // fill.
        GameObject go = Add(name, parent, typeof(Image), typeof(Button));
        if (action != null)
            go.GetComponent<Button>().onClick.AddListener(action);
        return go;
    }

    static Sprite Blank(string name)
    {
        // A 4 by 4 texture with a sprite covering all of it, its pivot at zero.
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Numbered from 1: Blanks("Eyes", 3) gives Eyes 1, Eyes 2 and Eyes 3.
    /// </summary>
    static Sprite[] Blanks(string name, int count) => Enumerable.Range(1, count).Select(i => Blank(name + " " + i)).ToArray();

    /// <summary>
    /// 4410 mono samples at 44100 Hz make each clip a tenth of a second long.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 4410, 1, 44100, false);

    /// <summary>
    /// shade sets only the normal colour: 0.8 for play and 0.6 for close. The other colours are the
    /// same for both.
    /// </summary>
    static ColorBlock Block(float shade) => new ColorBlock { normalColor = new Color(shade, shade, shade), highlightedColor = Color.white, pressedColor = new Color(0.5f, 0.5f, 0.5f), disabledColor = new Color(0.3f, 0.3f, 0.3f), colorMultiplier = 1 };

    static void Fill(LocalizationData data, string name)
    {
        data.commonFont = new Font(name + " Sans");
        data.fontAwesome = new Font(name + " Awesome");
        data.specialButton = Blanks(name + " Special", 2);
        data.squareButton = Blanks(name + " Square", 2);
        data.roundButton = Blanks(name + " Round", 2);
        data.emptyButton = Blanks(name + " Empty", 2);
    }

    static ObjectMakerPart Part(string name, GameObject button, Vector4 bodyPosition, ObjectMakerColorGroup colorGroup, params bool[] sliders)
    {
        ObjectMakerPart part = ScriptableObject.CreateInstance<ObjectMakerPart>();
        part.partName = name;
        part.partButton = button;
        part.partSliders = sliders;
        // Every part gets the same scale, atlas size and pattern offsets; patternAtlas holds four
        // points, as many as the 2 by 2 atlastTiles.
        part.scale = new Vector4(0.5f, 0.5f, 1.5f, 1.5f);
        part.atlastTiles = new Vector2(2, 2);
        part.bodyRelativePosition = bodyPosition;
        // Three type sprites per part, for example Fins 1 to Fins 3.
        part.typeSprites = Blanks(name, 3);
        part.patternSprite = Blank(name + " Pattern");
        part.patternAtlas = new[] { new Vector2(0, 0), new Vector2(0.5f, 0), new Vector2(0, 0.5f), new Vector2(0.5f, 0.5f) };
        part.colorGroup = colorGroup;
        return part;
    }
}
