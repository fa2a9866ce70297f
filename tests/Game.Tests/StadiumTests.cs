/*
 * Checks how obj_background sets up the stadium for a level, game mode and random seed. The tests
 * look at the crowd size, day or night sky, lights, flashes, flags, crowd sound and rail camera,
 * and at obj_standeffect's crowd flipbook. Stadium loads the level, builds the scene objects, sets
 * the mode and seed, and then lets ArcMain run one frame. So one seed with one level and mode
 * always gives the stands and sky the assertions expect.
 */
using UnityEngine;
using Xunit;

public class StadiumTests : EventSceneTest
{
    /// <summary>The stadium of a level, set up by an event's main as it starts; seed picks the crowd and the sky.</summary>
    static void Stadium(string level, int mode, int seed)
    {
        Application.LoadLevel(level);
        Players(1);
        BaseGame.gameMode = mode;
        Build();
        // The seed is set after Build and just before the first frame, so the draws made on that
        // frame depend only on it.
        Random.InitState(seed);
        BaseGame.gameIndex = 8;
        ArcHud();
        Make("ArcStarter").AddComponent<ArcMain>();
        EngineHost.RunFrame(0.01f);
    }

    /// <summary>The stadium's objects (crowd, lights, flags, sky) and its obj_background on Game_BackGround.</summary>
    internal static void Build()
    {
        // The crowd gets a renderer and a sound with a clip, so the tests can check that it is
        // hidden and whether its sound plays.
        var crowd = Make("bg_star_people");
        crowd.AddComponent<Renderer>();
        crowd.AddComponent<AudioSource>().clip = new AudioClip();
        foreach (string name in new[] { "obj_railcam", "flag_point", "night_light", "camera_flash_point" }) Make(name);
        // The day texture is named so a test can tell that the sky was left as built.
        Make("sky").AddComponent<Renderer>().material.mainTexture = new Texture2D { name = "day sky" };
        // Clouds 01 to 08 are made; the loop stops before 9.
        for (int i = 1; i < 9; i++) Make("sky_cloud_0" + i).AddComponent<Renderer>();
        Make("flag", Make("flag_point_stand")).AddComponent<Animation>().AddClip(new AnimationClip(), "wave");
        AssetBundleManager._assetBundle = new AssetBundle();
        Make("Game_BackGround").AddComponent<obj_background>();
    }

    static bool On(string name) { return GameObject.Find(name) != null; }
    static Texture Sky(string name) { return GameObject.Find(name).renderer.material.mainTexture; }
    static AudioSource CrowdSound() { return GameObject.Find("bg_star_people").GetComponent<AudioSource>(); }

    [Fact]
    public void NightWithACrowdLightsUpTheStadium()
    {
        // Seed 5 in mode 1 draws small stands at night. The sky and clouds use the night textures,
        // lights, flashes and flags are on, and the crowd sound plays. The flag waves at a speed
        // other than 1, and this level gets no rail camera.
        Stadium("DoubleTrap", 1, 5);
        Assert.Equal(STARDIUM_STAND.SMALL, BaseGame.standType);
        Assert.Equal("texture/stardium/bg_sky_night", Sky("sky").name);
        Assert.Equal("texture/stardium/bg_sky_night_cloud", Sky("sky_cloud_08").name);
        Assert.True(On("night_light") && On("camera_flash_point") && On("flag_point") && On("flag_point_stand"));
        Assert.True(CrowdSound().isPlaying);
        Assert.NotEqual(1f, GameObject.Find("flag").animation["wave"].speed);
        Assert.True(GameObject.Find("bg_star_people").renderer.enabled);
        Assert.Null(GameObject.Find("obj_railcam").GetComponent<obj_railcam>());
    }

    [Fact]
    public void CrowdAndSkyFollowTheLevelAndTheMode()
    {
        // The menu always has a clear day and empty stands.
        Stadium("menu_main", 1, 5);
        // In the menu none of the night or flag objects can be found, and the crowd is hidden and
        // silent.
        Assert.Equal(STARDIUM_STAND.NULL, BaseGame.standType);
        Assert.Equal("day sky", Sky("sky").name);
        Assert.False(On("night_light") || On("camera_flash_point") || On("flag_point") || On("flag_point_stand"));
        Assert.False(CrowdSound().isPlaying);
        Assert.False(GameObject.Find("bg_star_people").renderer.enabled);

        // Empty stands at night: the lights are on but no camera flashes.
        Stadium("DoubleTrap", 1, 22);
        // Seed 22 draws empty stands. Single play turns them into large stands with flashes, and
        // the tutorial empties them even with seed 5, which drew small stands.
        Assert.Equal(STARDIUM_STAND.NULL, BaseGame.standType);
        Assert.True(On("night_light"));
        Assert.False(On("camera_flash_point"));

        // Single play fills the stands the draw left empty; the tutorial empties them.
        Stadium("DoubleTrap", eGameMode.KGM_SINGLE_PLAY, 22);
        Assert.Equal(STARDIUM_STAND.LARGE, BaseGame.standType);
        Assert.True(On("camera_flash_point"));
        Stadium("DoubleTrap", eGameMode.KGM_TUTORIAL, 5);
        Assert.Equal(STARDIUM_STAND.NULL, BaseGame.standType);
    }

    [Fact]
    public void RailCameraKeepsLevelWithTheRunner()
    {
        Stadium("Athletics_100", 1, 5);
        GameObject cam = GameObject.Find("obj_railcam");
        // In Athletics_100 the rail camera component is present. It follows the runner's x while
        // keeping y and z at 0, and Set_ReStringRailCamera puts it back at the origin.
        Assert.NotNull(cam.GetComponent<obj_railcam>());
        BaseGame.humanObj[0]._body.transform.position = new Vector3(30f, 0f, 2f);
        EngineHost.RunFrame(0.1f);
        Assert.Equal(new Vector3(30f, 0f, 0f), cam.transform.position);
        GameObject.Find("Game_BackGround").GetComponent<obj_background>().Set_ReStringRailCamera();
        Assert.Equal(Vector3.zero, cam.transform.position);
    }

    [Fact]
    public void CrowdFlipbookStepsEveryFrameFromTheFirst()
    {
        var crowd = Make("bg_star_people");
        crowd.AddComponent<Renderer>();
        crowd.AddComponent<obj_standeffect>();
        crowd.SendMessage("Set_standType", STARDIUM_STAND.SMALL);
        string[] shown = new string[9];
        // Each 0.125 s frame shows the next texture: 001, then 004, up to 028 on the eighth. The
        // ninth wraps back to 001, so the loop is eight frames long.
        for (int i = 0; i < shown.Length; i++)
        {
            EngineHost.RunFrame(0.125f);
            shown[i] = crowd.renderer.material.mainTexture.name;
        }
        Assert.Equal("Effect/stadium/ex_people01_001", shown[0]);
        Assert.Equal("Effect/stadium/ex_people01_004", shown[1]);
        Assert.Equal("Effect/stadium/ex_people01_028", shown[7]);
        Assert.Equal("Effect/stadium/ex_people01_001", shown[8]);

        // Setting the stand type to NULL hides the crowd.
        crowd.SendMessage("Set_standType", STARDIUM_STAND.NULL);
        Assert.False(crowd.renderer.enabled);
    }
}
