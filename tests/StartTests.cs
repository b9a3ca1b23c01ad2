/*
 * Checks that showing the app builds Home with its four buttons and reports the equipment tip.
 */
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void StartOpensHomeAndTheEquipmentTip()
    {
        Run("show");
        foreach (var button in new[] { "BtnAudioGuide", "BtnAR", "BtnAboutUs", "BtnSetting" })
        {
            Assert.Equal(1, Count("SceneHome(Clone)/Panel/" + button));
        }
        Assert.Contains("TipseQuipmentInfo(Clone)", Output);
    }
}
