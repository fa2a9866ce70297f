/*
 * Checks that a scene request first loads Loading_Scenes. That scene shows a tip in the saved
 * language over its background, loads the asked-for scene on its next frame, and then frees the
 * background texture.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests : StartTest
{
    [Fact]
    public void ShowsATipThenLoadsTheSceneAskedFor()
    {
        GameSaveLoad.instance.Get_Data().language = (int)CM_LANGUAGE.KOR;
        Util.Set_LoadLevel("menu_main");
        Assert.Equal("Loading_Scenes", Application.loadedLevelName);
        BuildLoading();
        Material background = GameObject.Find("00_BackGround").renderer.sharedMaterial;
        EngineHost.RunFrame(0.1f);

        Assert.Equal("menu_main", EngineHost.RequestedScene);
        Assert.False(BaseGame.isLoadActive);
        Assert.Equal("SceneLoading", background.mainTexture.name);
        string tips = File.ReadAllText(Path.Combine(Resources.RootPath, "tip", "tip_kor.txt"));
        // Carriage returns are dropped so the label's text can be found between a tab and a
        // newline in the tip file.
        Assert.Contains("\t" + GameObject.Find("tip_label").GetComponent<SpriteText>().Text + "\n", tips.Replace("\r", ""));

        EngineHost.RunFrame(0.1f);
        Assert.Equal("menu_main", Application.loadedLevelName);
        Assert.Null(background.mainTexture);
    }
}
