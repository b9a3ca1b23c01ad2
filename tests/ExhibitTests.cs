/*
 * Drives the AR exhibit flow through scripted input and checks what each recognised target spawns.
 * The See helper clicks through Home and Help, reports the target as seen and then waits, so most
 * tests start with an exhibit already shown. Assertions read spawned clone objects, their
 * components and positions, the captured Output text and the shared Model share image. Timed waits
 * separate an animation still running from one that has finished.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExhibitTests : AppTest
{
    /// <summary>
    /// Seeing a target only spawns content after AR has been entered, so BtnAR and BtnStart must
    /// come first; the half-second wait lets slide-in animations settle before assertions.
    /// </summary>
    static void See(string target) => Run("click BtnAR", "click BtnStart", "see " + target, "wait 0.5");

    /// <summary>
    /// Reads the tint of the named object's Image; the page-view test uses it to tell the active
    /// dot (red) from the others (grey).
    /// </summary>
    static Color Colour(string name) => Get(name).GetComponent<Image>().color;

    [Fact]
    public void TargetsAreNamedWithHandlersAndSpawnTheirContentOnlyInAr()
    {
        // Each of the six target names, including video_Opera, is expected to carry a
        // DefaultTrackableEventHandler.
        foreach (var target in new[] { "Painting", "Edict", "English", "Vase", "Ship", "video_Opera" })
        {
            Assert.NotNull(Get(target).GetComponent<DefaultTrackableEventHandler>());
        }
        // video_Opera already has one clone before any sighting, unlike the other targets.
        Assert.Equal(1, Count("video_Opera(Clone)"));
        // Seen before AR is entered, so no Painting clone may appear.
        Run("see Painting");
        Assert.Equal(0, Count("Painting(Clone)"));
        See("Painting");
        Assert.Equal("Audion/Painting", Get("Painting(Clone)").GetComponent<Particulars>().AudionPath);
        // While the painting is shown, a second sighting must not spawn the vase.
        Run("see Vase");
        Assert.Equal(0, Count("Vase(Clone)"));
        // Closing AR removes the current exhibit; the short wait gives the destruction time to
        // happen.
        Run("click SceneAR(Clone)/Panel/BtnClose", "wait 0.1");
        Assert.Equal(0, Count("Painting(Clone)"));
        See("Vase");
        Assert.Equal(1, Count("Vase(Clone)"));
        Assert.Equal(1, Count("PanelModelUI(Clone)"));
    }

    [Fact]
    public void AnUnknownTargetSpawnsNothing()
    {
        // video_Opera is a named target, yet seeing it in AR only logs the load-failure text and
        // opens no model panel.
        See("video_Opera");
        Assert.Contains("加载模型资源失败", Output);
        Assert.Equal(0, Count("PanelModelUI(Clone)"));
    }

    [Fact]
    public void ModelUiPlaysAudioShowsDetailsResetsAndCloses()
    {
        See("Vase");
        // With an audio clip present the details button sits at (-100, 50); compare the spacing
        // checked for Ship below.
        Assert.Equal(new Vector2(-100, 50), Get("ButtonDetails").GetComponent<RectTransform>().anchoredPosition);
        // The first click swaps the button to its stop state, and the second click restores the
        // Audion child.
        Run("click ButtonAudion");
        Assert.Equal(1, Count("AudionStop"));
        Run("click ButtonAudion");
        Assert.Equal(1, Count("ButtonAudion/Audion"));
        // Opening details hides the model UI panel and adds PanelMain under the Vase clone, whose
        // parent carries the Particulars.
        Run("click ButtonDetails", "wait 0.5");
        Assert.Equal(0, Count("PanelModelUI(Clone)/Panel"));
        Assert.Equal("Audion/Vase", Get("Vase(Clone)/PanelMain").transform.parent.GetComponent<Particulars>().AudionPath);
        Run("click BtnClose", "wait 0.5");
        Assert.Equal(1, Count("PanelModelUI(Clone)/Panel"));
        Assert.Equal(0, Count("PanelMain"));
        // The drag and pinch change rotation and scale, so the following checks prove that reset
        // restores unit scale and zero angles.
        Run("drag 300 1000 400 1000", "pinch 360 1000 100 200", "click ButtonReset");
        Assert.Equal(Vector3.one, Get("Vase(Clone)").transform.localScale);
        Assert.Equal(Vector3.zero, Get("Vase(Clone)").transform.localEulerAngles);
        Run("click ButtonClose", "wait 0.1");
        // Closing animates: 0.1 s in, the button's x is still between -89 and 0, and only after a
        // further 0.2 s are the panel and the model gone.
        Assert.InRange(Get("ButtonClose").GetComponent<RectTransform>().anchoredPosition.x, -89f, 0f);
        Run("wait 0.2");
        Assert.Equal(0, Count("PanelModelUI(Clone)"));
        Assert.Equal(0, Count("Vase(Clone)"));
    }

    [Fact]
    public void ModelAudioButtonPlaysAgainAfterTheClipEnds()
    {
        See("Vase");
        // Two seconds lets the clip end, so the button has returned to Audion and the next click
        // starts playback again.
        Run("click ButtonAudion", "wait 2");
        Assert.Equal(1, Count("ButtonAudion/Audion"));
        Run("click ButtonAudion");
        Assert.Equal(1, Count("AudionStop"));
        // Splitting on the phrase yields one more piece than it has occurrences, so this counts
        // exactly two plays.
        Assert.Equal(2, Output.Split("plays Vase").Length - 1);
    }

    [Fact]
    public void ModelWithoutAudioHidesItsAudioButtonAndSpacesTheOthers()
    {
        // Ship has no audio, so its audio button is absent and the other two spread to ±200
        // instead of sitting beside it.
        See("Ship");
        Assert.Equal(0, Count("ButtonAudion"));
        Assert.Equal(new Vector2(-200, 50), Get("ButtonDetails").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(200, 50), Get("ButtonReset").GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void DetailsPanelSlidesInPlaysAudioAndIsRemovedOnClose()
    {
        // No wait here, so PanelMain is checked while still off screen to the right.
        Run("click BtnAR", "click BtnStart", "see Painting");
        Assert.True(Position("Painting(Clone)/PanelMain").x > 500);
        Run("wait 0.5", "click BtnAudion", "wait 1");
        Assert.Equal(0f, Position("Painting(Clone)/PanelMain").x);
        // One second into a two-second clip, the slider reads about 1 and the total reads 00:02.
        Assert.Equal("00:02", Get("MaxTime").GetComponent<Text>().text);
        Assert.InRange(Get("PlayPanel/Slider").GetComponent<Slider>().value, 0.9f, 1.1f);
        Run("wait 2");
        // Once the clip ends, the play panel goes away and the plain audio button returns.
        Assert.Equal(0, Count("PlayPanel"));
        Assert.Equal(1, Count("AudionButton"));
        Run("click BtnShare");
        Assert.Equal(1, Count("PanelShare(Clone)"));
        Run("click PanelShare(Clone)/Panel/BtnClose", "wait 1", "click BtnClose", "wait 0.1");
        Assert.Equal(0, Count("PanelShare(Clone)"));
        // 0.1 s after close the panel is still sliding out, and 0.2 s later the painting clone is
        // gone.
        Assert.True(Position("Painting(Clone)/PanelMain").x > 0);
        Run("wait 0.2");
        Assert.Equal(0, Count("Painting(Clone)"));
    }

    [Fact]
    public void ShareButtonsShareTheImageToTheirPlatformAndClose()
    {
        See("Painting");
        // The share image is set directly so every platform below is expected to share this same
        // address.
        Model.ShareImageUrl = "http://guide.example/share/painting2.jpg";
        foreach (var (button, platform) in new[] { ("BtnWechatMoments", "WeChatMoments"), ("BtnWechat", "WeChat"), ("BtnWeibo", "SinaWeibo"), ("BtnQQ", "QQ"), ("BtnQzone", "QZone") })
        {
            // Each round reopens the share panel, because sharing to a platform also closes it.
            Run("click BtnShare", "wait 0.5", "click " + button, "wait 0.6");
            Assert.Contains("ShareSDK: shares to " + platform + " the image http://guide.example/share/painting2.jpg", Output);
            Assert.Equal(0, Count("PanelShare(Clone)"));
        }
    }

    [Fact]
    public void PageViewTurnsPagesWithinItsEndsAndSetsTheShareImage()
    {
        See("Painting");
        // A drag at y 500 turns no page but shows the Hint; page turns are tested at y 1000.
        Run("drag 600 500 300 500", "wait 0.5");
        Assert.Equal(1, Count("Hint"));
        // A 50-pixel drag is too short to turn, so Page1 stays in place.
        Run("drag 600 1000 550 1000", "wait 0.5");
        Assert.Equal(0f, Position("Page1").x);
        Run("drag 600 1000 300 1000", "wait 0.5");
        Assert.Equal(0f, Position("Page2").x);
        Assert.Equal(0, Count("Hint"));
        Assert.Equal(Color.red, Colour("Dot2"));
        Assert.Equal(Color.grey, Colour("Dot1"));
        // Turning to a page also updates the shared Model's share image to that page's picture.
        Assert.Equal("http://guide.example/share/painting2.jpg", Model.ShareImageUrl);
        // Two leftward drags from Page2 stop at Page3, so Page3 is the last page; likewise three
        // rightward drags from Page3 stop at Page1.
        Run("drag 600 1000 300 1000", "drag 600 1000 300 1000", "wait 0.5");
        Assert.Equal(0f, Position("Page3").x);
        Assert.Equal("http://guide.example/share/painting3.jpg", Model.ShareImageUrl);
        Run("drag 100 1000 400 1000", "drag 100 1000 400 1000", "drag 100 1000 400 1000", "wait 0.5");
        Assert.Equal(0f, Position("Page1").x);
        Assert.Equal(Color.red, Colour("Dot1"));
    }

    [Fact]
    public void EdictFadesTheMaskInAndTypesItsTranslationUntilClosed()
    {
        See("Edict");
        // After 0.6 s the mask's alpha is 0.9 to two decimals while the translation text is still
        // empty.
        Run("click Edict01", "wait 0.6");
        Assert.Equal(0.9f, Get("Background/Image(Clone)").GetComponent<Image>().color.a, 2);
        Assert.Equal(1, Count("Effect/Edict01(Clone)"));
        Assert.True(string.IsNullOrEmpty(Get("Edict01(Clone)/Translate").GetComponent<Text>().text));
        Run("wait 2");
        // Two more seconds let the typing finish the whole translation and bring Line2 to y 0.
        Assert.Equal("皇帝下令开放广州一口通商", Get("Edict01(Clone)/Translate").GetComponent<Text>().text);
        Assert.Equal(0f, Position("Edict01(Clone)/Line2").y);
        // Closing removes both the effect clone and its close button within 1.5 s.
        Run("click CloseEffect", "wait 1.5");
        Assert.Equal(0, Count("Effect/Edict01(Clone)"));
        Assert.Equal(0, Count("CloseEffect"));
    }

    [Fact]
    public void EnglishLessonsPlayTheirClipsOnOneSource()
    {
        See("English");
        // Buttons BtnAudion01 to BtnAudion05 each play the matching GuangzhouEnglish clip on the
        // English clone's own AudioSource.
        for (int i = 1; i <= 5; i++)
        {
            Run("click BtnAudion0" + i);
            Assert.Contains("plays GuangzhouEnglish" + i, Output);
            Assert.Equal("GuangzhouEnglish" + i, Get("English(Clone)").GetComponent<AudioSource>().clip.name);
        }
        // Passing true also counts inactive children, so this proves the clone has exactly one
        // AudioSource in all.
        Assert.Single(Get("English(Clone)").GetComponentsInChildren<AudioSource>(true));
    }

    [Fact]
    public void OneFingerAboveTheLineRotatesAndAPinchScalesWithinItsLimits()
    {
        See("Vase");
        var model = Get("Vase(Clone)").transform;
        // A drag at y 500 does not rotate the model, while one at y 1000 does.
        Run("drag 300 500 400 500");
        Assert.Equal(Vector3.zero, model.localEulerAngles);
        Run("drag 300 1000 400 1050");
        // A drag of 100 across and 50 down gives (50, -100, 0): vertical movement turns about x,
        // horizontal movement turns about y with the sign reversed, one degree per pixel.
        Assert.Equal(new Vector3(50, -100, 0), model.localEulerAngles);
        // The last two numbers double from 100 to 200, so the scale reaches 2.
        Run("pinch 360 1000 100 200");
        Assert.Equal(2f, model.localScale.x, 1);
        // Growing fourfold from 2 would give 8, but the scale stops at the upper limit of 3.
        Run("pinch 360 1000 100 400");
        Assert.Equal(3f, model.localScale.x);
        // Shrinking pinches leave the scale just above 1, so the lower limit lies between 1 and
        // 1.1.
        Run("pinch 360 1000 400 100");
        Assert.True(model.localScale.x > 1f && model.localScale.x < 1.1f);
        Run("pinch 360 1000 200 100");
        Assert.True(model.localScale.x > 1f && model.localScale.x < 1.1f);
    }
}
