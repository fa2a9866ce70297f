using UnityEngine;
using Xunit;

public class ArcheryArrowTests : EventSceneTest
{
    GameObject _arrow, _shake, _hud;
    iTweenPath _in, _out;

    /// <summary>The archery scene of a match started from the menu (the archer alone on line 0), its HUD and the result list.</summary>
    obj_arrow_move Scene()
    {
        // StartMatch sets BaseGame.loadState, which is then loaded.
        StartMatch("ArcheryModeBtn");
        Application.LoadLevel(BaseGame.loadState);
        Make("UI_PlayerList_Result_Prefab");
        _hud = ArcHud();
        var sound = Make("Sound_mgmt");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<cm_sound>();
        AssetBundleManager._assetBundle = new AssetBundle();
        Make("ArcStarter").AddComponent<ArcMain>();
        Make("Game_BackGround").AddComponent<BgControl>();
        _in = Path("ap_target_in");
        _out = Path("ap_target_out");
        _arrow = Make("arrow");
        // The shake object sits two levels under the arrow (arrow, obj_arc_arrow_Yup,
        // obj_arc_arrow_Yup); a hit is expected to play its arrow_shake clip.
        _shake = Make("obj_arc_arrow_Yup", Make("obj_arc_arrow_Yup", _arrow));
        _shake.AddComponent<Animation>().clip = new AnimationClip { name = "arrow_shake" };
        // Added only after every object the scene needs exists, then one 0.02 s frame runs before
        // the test drives it.
        var move = _arrow.AddComponent<obj_arrow_move>();
        EngineHost.RunFrame(0.02f);
        return move;
    }

    static iTweenPath Path(string name)
    {
        var path = Make(name).AddComponent<iTweenPath>();
        // Three nodes at z 0, 5 and 10; CreatPath overwrites node 1 and node 2, for example aim
        // (1, 4) on TARGET_TEN gives (0.5, 3, 5) and (1, 4, 10).
        path.nodes.AddRange(new[] { Vector3.zero, new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 10f) });
        return path;
    }

    string Hud(string label) { return _hud.transform.Find(label).GetComponent<SpriteText>().Text; }

    /// <summary>
    /// Makes an object whose name and tag are both the ring, then sends its BoxCollider to the
    /// arrow's OnTriggerEnter in place of a physics contact.
    /// </summary>
    void Hit(string tag)
    {
        var ring = Make(tag);
        ring.tag = tag;
        _arrow.SendMessage("OnTriggerEnter", ring.AddComponent<BoxCollider>());
    }

    [Fact]
    public void ArrowFliesItsPathAndScoresTheHighestRingItTouched()
    {
        obj_arrow_move move = Scene();
        move.CreatPath(TARGET_TYPE.TARGET_TEN, new Vector2(1f, 4f));
        Assert.Equal(new Vector3(0.5f, 3f, 5f), _in.nodes[1]);
        Assert.Equal(new Vector3(1f, 4f, 10f), _in.nodes[2]);
        move.SetSpeed(1f);
        move.goArrow();
        EngineHost.RunFor(0.5f, 0.02f);
        Assert.InRange(_arrow.transform.position.z, 3f, 7f);
        int vibrations = Handheld.vibrateCount;

        // Rings 8, 9, 7 and 0 in one flight score 9: the highest counts, and the later 7 and 0 do
        // not lower it.
        Hit("target_8");
        Hit("target_9");
        Hit("target_7");
        Hit("target_0");
        EngineHost.RunFrame(0.02f);
        Assert.Equal(9, GameObject.Find("Game_BackGround").GetComponent<BgControl>().score);
        Assert.Equal(9, ArcGame.getScore());
        Assert.Contains("[ArcManager] arrows 1, score 9", EngineHost.Log);
        Assert.True(_shake.animation.isPlaying);
        // One vibration per scoring shot.
        Assert.Equal(vibrations + 1, Handheld.vibrateCount);
        Assert.Contains("sfx_arc_target", GameObject.Find("Sound_mgmt").GetComponent<AudioSource>().played);

        // The arrow stays where it hit.
        Vector3 hit = _arrow.transform.position;
        EngineHost.RunFor(0.5f, 0.02f);
        Assert.Equal(hit, _arrow.transform.position);

        // Fired again, it flies its whole path touching nothing: the turn ends with no score.
        move.goArrow();
        // The second flight touches nothing; after its full path the log shows two arrows and the
        // total is still 9.
        EngineHost.RunFor(1.5f, 0.02f);
        Assert.Contains("[ArcManager] arrows 2, score 9", EngineHost.Log);
    }

    [Fact]
    public void XTenIsTenMarkedXMissesAimOffTheTargetAndEachShotScoresItsOwnRings()
    {
        obj_arrow_move move = Scene();
        // Aiming outside the target moves the out path's end to (0.6, 4, 10) and leaves the in
        // path's middle node at (0, 0, 5).
        move.CreatPath(TARGET_TYPE.TARGET_OUTSIDE_LEFT, new Vector2(1f, 4f));
        Assert.Equal(new Vector3(0.6f, 4f, 10f), _out.nodes[2]);
        Assert.Equal(Vector3.zero, _in.nodes[1] - new Vector3(0f, 0f, 5f));

        BgControl board = GameObject.Find("Game_BackGround").GetComponent<BgControl>();
        // The HUD starts with three arrows and a score of 0.
        Assert.Equal(("3", "0"), (Hud("arrow_cnt"), Hud("score")));
        move.goArrow();
        // A wall hit scores 0 but still uses an arrow.
        Hit("wall");
        EngineHost.RunFrame(0.02f);
        Assert.Equal(0, board.score);
        Assert.Equal(("2", "0"), (Hud("arrow_cnt"), Hud("score")));

        // The same arrow again: the wall and the back of the target in one step count once.
        move.CreatPath(TARGET_TYPE.TARGET_LEFT, new Vector2(0f, 2f));
        move.goArrow();
        EngineHost.RunFrame(0.02f);
        // x10, 10, wall and 0 in one flight: x10 counts as 10 and sets the X flag on both board
        // and arrow.
        Hit("target_x10");
        Hit("target_10");
        Hit("wall");
        Hit("target_0");
        EngineHost.RunFrame(0.02f);
        Assert.True(board.isXten && move._isXten);
        Assert.Equal(10, board.score);
        Assert.Equal(10, ArcGame.getScore());
        Assert.Equal(("1", "10"), (Hud("arrow_cnt"), Hud("score")));
        // The two shots played two sounds in all.
        Assert.Equal(2, GameObject.Find("Sound_mgmt").GetComponent<AudioSource>().played.Count);

        // Fired once more, it scores only the rings of this shot; the set's last arrow ends the round.
        move.goArrow();
        EngineHost.RunFrame(0.02f);
        Hit("target_3");
        Hit("target_0");
        EngineHost.RunFrame(0.02f);
        Assert.Equal(3, board.score);
        Assert.Equal(("0", "13"), (Hud("arrow_cnt"), Hud("score")));
        Assert.Equal(13, BaseGame.baseValues[0].record);
        // After the last arrow, the HUD hides within a second; the result list object was made
        // with no component, so its setListData message finds no receiver and the log says so.
        EngineHost.RunFor(1f);
        Assert.False(_hud.GetComponent<UIPanel>().IsShowing);
        Assert.Contains("Error: SendMessage setListData has no receiver! (UI_PlayerList_Result_Prefab)", EngineHost.Log);
    }
}
