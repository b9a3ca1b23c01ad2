/*
 * Walks through the app's screens by scripted clicks, keys, drags, scrolls and waits, checking
 * which panels exist, where their panels sit mid-animation, and what the Sent list records. The
 * Help screen records the screen it came from in SceneArgs, and entering or leaving AR appends a
 * message naming the object that did it. Timed waits check slide, fade and scan animations as well
 * as the thirty-second tip cycle and the two-second double-Escape window.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : AppTest
{
    [Fact]
    public void HomeOpensItsPanelsAndSwapsForSettings()
    {
        // Both panels can be open at once over Home, while Settings replaces Home.
        Run("click BtnAudioGuide", "click BtnAboutUs");
        Assert.Equal(1, Count("PanelAudioGuide(Clone)"));
        Assert.Equal(1, Count("PanelAboutUs(Clone)"));
        Run("click BtnSetting");
        Assert.Equal(0, Count("SceneHome(Clone)"));
        Assert.Equal(1, Count("SceneSetting(Clone)"));
    }

    [Fact]
    public void HomeArGoesThroughHelpTheFirstTimeAndStraightToArLater()
    {
        Run("click BtnAR");
        // The first SceneArgs entry records the screen Help was opened from.
        Assert.Equal("Home", Get("PanelHelp(Clone)").GetComponent<PanelHelp>().SceneArgs[0]);
        Assert.Equal(1, Count("SceneHome(Clone)"));
        // After AR has been started once, a second BtnAR skips Help and opens AR directly, closing
        // Home and the equipment tip.
        Run("click BtnStart", "click SceneAR(Clone)/Panel/BtnClose", "click BtnAR");
        Assert.Equal(0, Count("PanelHelp(Clone)"));
        Assert.Equal(0, Count("SceneHome(Clone)"));
        Assert.Equal(0, Count("TipseQuipmentInfo(Clone)"));
        Assert.Equal(1, Count("SceneAR(Clone)"));
        // The message names the object that opened AR; here it is Home, and in the Help path below
        // it is PanelHelp.
        Assert.Equal("OpenARDiscern=SceneHome(Clone)", Sent.Last());
    }

    [Fact]
    public void SettingsOpenHelpAndTheQuitTipAndGoHome()
    {
        Run("click BtnSetting", "click BtnHelp");
        Assert.Equal("Setting", Get("PanelHelp(Clone)").GetComponent<PanelHelp>().SceneArgs[0]);
        Run("click BtnQuitApp");
        Assert.Equal(1, Count("TipsQuitApp(Clone)"));
        Run("click TipsQuitApp(Clone)/Panel/BtnClose", "click BtnHome");
        Assert.Equal(0, Count("TipsQuitApp(Clone)"));
        Assert.Equal(0, Count("SceneSetting(Clone)"));
        Assert.Equal(1, Count("SceneHome(Clone)"));
    }

    [Fact]
    public void QuitTipConfirmQuits()
    {
        Run("click BtnSetting", "click BtnQuitApp", "click BtnConfirm");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void HelpSlidesInGrowsItsStepsAndSlidesOutOnCloseOrEscape()
    {
        Run("click BtnAR");
        // Help slides in from the right, and its step images start at zero scale.
        Assert.True(Position("PanelHelp(Clone)/Panel").x > 500);
        Assert.Equal(0f, Get("StepImage03").transform.localScale.x);
        Run("wait 1.2");
        Assert.Equal(0f, Position("PanelHelp(Clone)/Panel").x);
        Assert.Equal(1f, Get("StepImage03").transform.localScale.x);
        Assert.Equal(1f, Get("StepText03").GetComponent<Text>().color.a);
        // Closing slides the panel back out; 0.1 s in it is still moving.
        Run("click PanelHelp(Clone)/Panel/BtnClose", "wait 0.1");
        Assert.True(Position("PanelHelp(Clone)/Panel").x > 0);
        // Escape closes Help the same way the close button does.
        Run("wait 0.3", "click BtnAR", "wait 0.5", "key Escape", "wait 0.5");
        Assert.Equal(0, Count("PanelHelp(Clone)"));
    }

    [Fact]
    public void HelpStartClosesAllAndOpensAr()
    {
        Run("click BtnAR", "wait 1", "click BtnStart");
        Assert.Equal(0, Count("PanelHelp(Clone)"));
        Assert.Equal(0, Count("SceneHome(Clone)"));
        Assert.Equal(1, Count("SceneAR(Clone)"));
        Assert.Equal("OpenARDiscern=PanelHelp(Clone)", Sent.Last());
    }

    [Fact]
    public void ArScansShowsTipsEveryThirtySecondsOpensTheListAndClosesToHome()
    {
        Run("click BtnAR", "click BtnStart", "wait 3");
        // The scan line sits near -200 at 3 s and reaches about 0 at 6 s.
        Assert.InRange(Position("Scan/lin").y, -208f, -200f);
        Run("wait 3");
        Assert.InRange(Position("Scan/lin").y, -8f, 0f);
        // At 29.5 s the title still shows, by 30.5 s the tips replace it, and 10 s later the title
        // is back.
        Run("wait 23.5");
        Assert.Equal(1, Count("Panel/Title"));
        Run("wait 1");
        Assert.Equal(0, Count("Panel/Title"));
        Assert.Equal(1, Count("Panel/Tips"));
        Run("wait 10");
        Assert.Equal(1, Count("Panel/Title"));
        Run("click BtnList");
        Assert.Equal(1, Count("PanelList(Clone)"));
        Run("click SceneAR(Clone)/Panel/BtnClose");
        // The close message starts with the AR scene's name and a space, with more text following.
        Assert.StartsWith("CloseARDiscern=SceneAR(Clone) ", Sent.Last());
        Assert.Equal(0, Count("PanelList(Clone)"));
        Assert.Equal(1, Count("SceneHome(Clone)"));
    }

    [Fact]
    public void ListSlidesInReturnsToTopAndCloses()
    {
        Run("click BtnAR", "click BtnStart", "click BtnList", "wait 0.5");
        Assert.Equal(0f, Position("PanelList(Clone)/Panel").x);
        // Return-to-top stays hidden near the top (0.99) and appears further down (0.5).
        Run("scroll ScrollRect 0.99");
        Assert.Equal(0, Count("BtnReturnTop"));
        Run("scroll ScrollRect 0.5");
        Assert.Equal(1, Count("BtnReturnTop"));
        // Clicking it scrolls back above 0.98 within 2 s and hides the button again.
        Run("click BtnReturnTop", "wait 2");
        Assert.Equal(0, Count("BtnReturnTop"));
        Assert.True(Get("Panel/ScrollRect").GetComponent<ScrollRect>().verticalNormalizedPosition > 0.98f);
        Run("key Escape", "wait 0.5");
        Assert.Equal(0, Count("PanelList(Clone)"));
        Run("click BtnList", "click PanelList(Clone)/Panel/BtnClose", "wait 0.5");
        Assert.Equal(0, Count("PanelList(Clone)"));
    }

    [Fact]
    public void AboutShowsReturnTopBelowItsThresholdAndClosesOnALongRightwardDrag()
    {
        // About shows its button below a threshold between 0.9 and 0.96.
        Run("click BtnAboutUs", "wait 0.5", "scroll Grid 0.96");
        Assert.Equal(0, Count("BtnReturnTop"));
        Run("scroll Grid 0.9");
        Assert.Equal(1, Count("BtnReturnTop"));
        // A 300-pixel drag moves the panel but it springs back to x 0, while a 420-pixel drag
        // closes it.
        Run("drag 100 600 400 600");
        Assert.True(Position("PanelAboutUs(Clone)/Panel").x > 100);
        Run("wait 0.5");
        Assert.Equal(0f, Position("PanelAboutUs(Clone)/Panel").x);
        Run("drag 100 600 520 600", "wait 0.5");
        Assert.Equal(0, Count("PanelAboutUs(Clone)"));
    }

    [Fact]
    public void DoubleEscapeTipFadesAndClosesAndASecondEscapeWithinTwoSecondsQuits()
    {
        Run("key Escape", "wait 0.5");
        // After 0.5 s the tip's text has faded to alpha 0.8.
        Assert.Equal(0.8f, Get("TipsDoubleClickEscapeQuitApp(Clone)/Panel/Text").GetComponent<Text>().color.a, 2);
        Run("wait 3");
        Assert.Equal(0, Count("TipsDoubleClickEscapeQuitApp(Clone)"));
        // Once the first tip is gone, Escape shows it again instead of quitting.
        Run("key Escape");
        Assert.False(Engine.HasQuit);
        Assert.Equal(1, Count("TipsDoubleClickEscapeQuitApp(Clone)"));
        // A second Escape 1.9 s after the first falls inside the two-second window and quits.
        Run("wait 1.9", "key Escape");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LeavingAndComingBackAreSent()
    {
        // Resuming without a pause sends nothing; a pause then a resume sends True and then False.
        Run("resume");
        Assert.Empty(Sent);
        Run("pause", "resume");
        Assert.Equal(new[] { "DetectLeaveApp=True", "DetectLeaveApp=False" }, Sent);
    }
}
