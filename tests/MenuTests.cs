using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LoadingFillsTheBarThenOpensHome()
    {
        Do("wait 1");
        Assert.InRange(Find("fill_bar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.4f, 0.6f);
        Assert.Equal("Loading", Engine.Scene);
        Do("wait 1.1");
        Assert.Equal("Home", Engine.Scene);
    }
}
