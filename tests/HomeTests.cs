using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchCountsToHundredAndOpensHome()
    {
        Scenes.Register();
        SceneManager.LoadSceneAsync("Loading");
        Frames(3.9f);
        Assert.StartsWith("Loading...9", Scenes.LoadingText.text);
        Assert.NotEqual("HomePage", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
        Assert.Contains("comb1.0_home", Log);
    }
}
