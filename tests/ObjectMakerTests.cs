/*
 * Drives the scene's ObjectMaker through its buttons and sliders, then reads the result from each
 * part's SpriteRenderer: sprite, shader vectors and three tint colours. Slider values are kept per
 * part, shown for the selected part and applied to it in the next frame. Presets, randomizing and
 * saved strings change those values or the tints directly. Parts are indexed 0 body, 1 fins and 2
 * eyes, matching the button labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectMakerTests : SceneTest
{
    Slider[] Sliders() => scene.maker.sliderArea.GetComponentsInChildren<Slider>();

    /// <summary>
    /// Sliders and buttons are found by the text of their child label, so each label must be
    /// unique.
    /// </summary>
    Slider SliderNamed(string name) => Sliders().First(s => s.GetComponentInChildren<Text>().text == name);

    Button PartButton(string name) => scene.maker.buttonArea.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == name);

    SpriteRenderer Renderer(int part) => scene.maker.objectSprites[part].GetComponent<SpriteRenderer>();

    /// <summary>
    /// The channel name is spliced into the shader property, so "Red" reads "_ColorRedTint".
    /// </summary>
    Color Tint(int part, string channel) => Renderer(part).material.GetColor("_Color" + channel + "Tint");

    [Fact]
    public void InitBuildsButtonsAndSlidersAndAppliesEveryPart()
    {
        Button[] buttons = scene.maker.buttonArea.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "Body", "Fins", "Eyes" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        // The three buttons take a quarter of the width each, side by side from the left: 0–0.25,
        // 0.25–0.5 and 0.5–0.75.
        Assert.Equal(new[] { 0f, 0.25f, 0.5f }, buttons.Select(b => b.GetComponent<RectTransform>().anchorMin.x));
        Assert.Equal(new[] { 0.25f, 0.5f, 0.75f }, buttons.Select(b => b.GetComponent<RectTransform>().anchorMax.x));

        Assert.Equal(scene.maker.sliderNames, Sliders().Select(s => s.GetComponentInChildren<Text>().text));
        // The eight sliders stack from the top in eighths: the first spans 0.875–1 and the eighth
        // spans 0–0.125.
        Assert.Equal(new[] { 0.875f, 1f }, new[] { Sliders()[0].GetComponent<RectTransform>().anchorMin.y, Sliders()[0].GetComponent<RectTransform>().anchorMax.y });
        Assert.Equal(new[] { 0f, 0.125f }, new[] { Sliders()[7].GetComponent<RectTransform>().anchorMin.y, Sliders()[7].GetComponent<RectTransform>().anchorMax.y });
        Assert.All(Sliders(), s => Assert.True(s.gameObject.activeInHierarchy));

        // Every slider starts at 1, which picks the last entry of each list, not one past it.
        for (int i = 0; i < scene.parts.Length; i++)
        {
            // Scaling x and y are 0.5 plus the Width and Height values, so the starting value of 1
            // gives 1.5.
            Assert.Equal(new Vector4(1.5f, 1.5f, 2, 2), Renderer(i).material.GetVector("_Scaling"));
            Assert.Same(scene.parts[i].typeSprites[2], Renderer(i).sprite);
        }
        Assert.Equal((Vector4)scene.parts[0].patternAtlas[3], Renderer(0).material.GetVector("_PatternAtlasTiles"));
        Assert.Equal(scene.colorGroups.colorGroups[1].colors[3], Tint(0, "Red"));
    }

    [Fact]
    public void TappingAPartShowsItsSlidersWithItsValues()
    {
        SliderNamed("Width").value = 0.3f;
        Host.RunFrame();

        // Selecting the fins shows only the sliders that its partSliders flags allow. It also
        // loads the fins' own values, so Width reads the untouched 1 rather than the body's 0.3.
        PartButton("Fins").onClick.Invoke();
        Assert.Equal(scene.parts[1].partSliders, Sliders().Select(s => s.gameObject.activeSelf));
        Assert.Equal(1f, SliderNamed("Width").value);

        PartButton("Body").onClick.Invoke();
        Assert.All(Sliders(), s => Assert.True(s.gameObject.activeSelf));
        // Returning to the body shows every slider again and restores its stored 0.3.
        Assert.Equal(0.3f, SliderNamed("Width").value);
    }

    [Fact]
    public void AMovedSliderShapesTheSelectedPartInTheNextFrame()
    {
        SliderNamed("Width").value = 0.2f;
        SliderNamed("Height").value = 0.6f;
        SliderNamed("Type").value = 0f;
        SliderNamed("ColorGroup").value = 0f;
        SliderNamed("Color1").value = 0.5f;
        SliderNamed("Pattern").value = 0.3f;
        Host.RunFrame();

        // Worked values: Width 0.2 gives 0.5+0.2=0.7 and Height 0.6 gives 1.1. Type 0 picks
        // typeSprites[0], and ColorGroup 0 with Color1 0.5 picks colors[2]. Color2, still at 1,
        // picks colors[3], and Pattern 0.3 picks patternAtlas[1].
        Vector4 scaling = Renderer(0).material.GetVector("_Scaling");
        Assert.Equal(0.7f, scaling.x, 4);
        Assert.Equal(1.1f, scaling.y, 4);
        Assert.Same(scene.parts[0].typeSprites[0], Renderer(0).sprite);
        Assert.Equal(scene.colorGroups.colorGroups[0].colors[2], Tint(0, "Red"));
        Assert.Equal(scene.colorGroups.colorGroups[0].colors[3], Tint(0, "Green"));
        Assert.Equal((Vector4)scene.parts[0].patternAtlas[1], Renderer(0).material.GetVector("_PatternAtlasTiles"));

        // The other parts follow the body's width and height within their bodyRelativePosition.
        Vector3 fins = scene.maker.objectSprites[1].transform.localPosition;
        Assert.Equal(-0.6f, fins.x, 4);
        Assert.Equal(0.1f, fins.y, 4);
        // The fins' own scaling stays 1.5, because only the selected body's sliders moved.
        Assert.Equal(new Vector4(1.5f, 1.5f, 2, 2), Renderer(1).material.GetVector("_Scaling"));
    }

    [Fact]
    public void RandomizeGivesEveryPartNewValuesAndHidesTheSliders()
    {
        var before = new List<float>();
        scene.maker.GetSliderValues(before);

        scene.maker.Randomize();
        Host.RunFrame();

        var after = new List<float>();
        scene.maker.GetSliderValues(after);
        // Every value must differ from its old one. The scaling shows the new Width applied
        // through the same 0.5 offset.
        Assert.All(after.Zip(before), pair => Assert.NotEqual(pair.Second, pair.First));
        Assert.All(Sliders(), s => Assert.False(s.gameObject.activeInHierarchy));
        Vector4 scaling = Renderer(0).material.GetVector("_Scaling");
        Assert.Equal(0.5f + after[0], scaling.x, 4);
    }

    [Fact]
    public void ColorPresetsTintEveryPartWithoutItsOwnColorGroup()
    {
        Color eyesRed = Tint(2, "Red");
        Color red = new Color(1, 0, 0), green = new Color(0, 1, 0), blue = new Color(0, 0, 1);

        scene.maker.SetColorToAllParts(red, green, blue);
        Assert.Equal(new[] { red, green, blue }, new[] { Tint(0, "Red"), Tint(0, "Green"), Tint(0, "Blue") });
        Assert.Equal(new[] { red, green }, new[] { Tint(1, "Red"), Tint(1, "Green") });

        // Two colours fill three channels, with the first used again for the blue tint.
        scene.maker.SetColorsFromSpecialColorGroup(new[] { blue, green });
        Assert.Equal(new[] { blue, green, blue }, new[] { Tint(0, "Red"), Tint(0, "Green"), Tint(0, "Blue") });

        // Each part without its own colour group gets random colours from group 0. The eyes have
        // their own group, so their red tint is unchanged.
        scene.maker.SetRandomColorsFromColorGroupToAllParts(0f);
        Color randomRed = Tint(0, "Red");
        Assert.Contains(randomRed, scene.colorGroups.colorGroups[0].colors);
        Assert.Contains(Tint(1, "Green"), scene.colorGroups.colorGroups[0].colors);
        Assert.Equal(eyesRed, Tint(2, "Red"));

        // The selected part keeps its random colours through the next frame.
        Host.RunFrame();
        Assert.Equal(randomRed, Tint(0, "Red"));
    }

    [Fact]
    public void APartWithItsOwnColorGroupKeepsItsColorsWhateverItsSliders()
    {
        PartButton("Eyes").onClick.Invoke();
        // These sliders would otherwise pick from the shared groups. The eyes still show their own
        // group's colours, in red, green, blue order.
        SliderNamed("ColorGroup").value = 0f;
        SliderNamed("Color1").value = 0f;
        SliderNamed("Color2").value = 0f;
        Host.RunFrame();

        Color[] own = scene.parts[2].colorGroup.colors;
        Assert.Equal(own, new[] { Tint(2, "Red"), Tint(2, "Green"), Tint(2, "Blue") });
    }

    [Fact]
    public void SavedSliderValuesRestoreTheSameLook()
    {
        SliderNamed("Width").value = 0.25f;
        SliderNamed("Color2").value = 0f;
        Host.RunFrame();
        scene.maker.Randomize();
        PartButton("Body").onClick.Invoke();
        string saved = scene.maker.GetSliderValuesString();
        // The saved string holds one group per part separated by '|', each group holding its eight
        // slider values separated by ','.
        Assert.Equal(new[] { 8, 8, 8 }, saved.Split('|').Select(part => part.Split(',').Length));
        // The material text and sprite of each part form a fingerprint of the look, compared again
        // after the scene is rebuilt from the saved string.
        string look = string.Join(";", Enumerable.Range(0, 3).Select(i => Renderer(i).material + " " + Renderer(i).sprite));

        Host.Unload();
        scene = new Scene();
        Host.RunFrame();
        scene.maker.SetSliderValuesFromString(saved);
        Host.RunFrame();

        Assert.Equal(saved, scene.maker.GetSliderValuesString());
        Assert.Equal(look, string.Join(";", Enumerable.Range(0, 3).Select(i => Renderer(i).material + " " + Renderer(i).sprite)));
        // The 5 placed in the list beforehand is gone afterwards, so GetSliderValues replaces the
        // list's content with all 24 values in part order. Parsing uses the invariant culture to
        // match the saved text.
        var flat = new List<float> { 5f };
        scene.maker.GetSliderValues(flat);
        Assert.Equal(saved.Replace('|', ',').Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)), flat);

        // TestSliderStringValues prints the string and leaves the values as they were.
        scene.maker.TestSliderStringValues();
        Assert.Contains(saved, output.ToString());
        Assert.Equal(saved, scene.maker.GetSliderValuesString());
    }
}
