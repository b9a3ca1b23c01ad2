/*
 * Checks that reopening the Main scene, through the loading panel or the AR camera's back button,
 * rebuilds the home screen and still lets AR spawn exhibits.
 */
using MXFramework.UI;
using Xunit;

public class SceneLoadTests : AppTest
{
    /// <summary>
    /// The short wait lets the reload finish; the settings round trip then proves the rebuilt home
    /// buttons respond.
    /// </summary>
    void AssertMainSceneAgain()
    {
        Run("wait 0.1");
        Assert.Equal(1, Count("SceneHome(Clone)"));
        Assert.Equal(1, Count("TipseQuipmentInfo(Clone)"));
        Assert.Equal(1, Count("Painting"));
        Run("click BtnSetting");
        Assert.Equal(1, Count("SceneSetting(Clone)"));
        Run("click BtnHome");
    }

    [Fact]
    public void LoadingPanelAndBackButtonReloadTheMainScene()
    {
        Run("click BtnAboutUs");
        // Opens the loading panel directly with the Main scene name instead of through a button.
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading, "Main");
        AssertMainSceneAgain();
        // The About panel opened before the reload does not survive it.
        Assert.Equal(0, Count("PanelAboutUs(Clone)"));
        Get("ARCamera").GetComponent<SDCardDataSetLoader>().BackButton();
        AssertMainSceneAgain();
        Run("click BtnAR", "click BtnStart", "see Painting");
        Assert.Equal(1, Count("Painting(Clone)"));
    }
}
