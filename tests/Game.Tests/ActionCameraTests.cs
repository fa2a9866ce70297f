/*
 * Checks that ActionCamera moves along each shot's camera path, keeps the shared look target on
 * the matching look path, and passes camera_state to the next shot when a tween ends. Scene builds
 * the shot array, and each test then advances engine time with EngineHost.RunFor and reads
 * camera_state, isStartAni and percentage. The second test reads a shot by casting a CameraState
 * to int, so each shot's array slot must match its state.
 */
using UnityEngine;
using Xunit;

public class ActionCameraTests : EventSceneTest
{
    GameObject _look;

    /// <summary>A camera with one shot per CameraState: the camera runs x 0 to 10, its target x 0 to 10 at z 10.</summary>
    ActionCamera Scene(CameraState first, float sec)
    {
        _look = Make("look_target");
        // Eighteen shots, indexed by the int value of CameraState, so cam._path[(int)state] finds
        // each state's shot.
        var shots = new PathAdapter[18];
        for (int i = 0; i < shots.Length; i++)
        {
            var go = Make("shot" + i);
            shots[i] = go.AddComponent<PathAdapter>();
            shots[i]._moveNodes = go.AddComponent<iTweenPath>();
            // Both paths have two nodes and run x 0 to 10 over the same time, so at any moment the
            // camera's x equals the look target's x, which the first test asserts.
            shots[i]._moveNodes.nodes.AddRange(new[] { Vector3.zero, new Vector3(10f, 0f, 0f) });
            shots[i]._lookNodes = Make("look" + i, go).AddComponent<iTweenPath>();
            shots[i]._lookNodes.nodes.AddRange(new[] { new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f) });
            // Every shot shares one look target, so the test can keep reading it across handovers.
            shots[i]._lookTarget = _look;
            shots[i]._sec = sec;
        }
        var cam = Make("ActionCamera").AddComponent<ActionCamera>();
        cam._path = shots;
        cam.camera_state = first;
        return cam;
    }

    [Fact]
    public void CameraFollowsItsPathAndGoesOnToTheNextShot()
    {
        ActionCamera cam = Scene(CameraState.CAM_STATE_INTRO_PLAYERS_1, 1f);
        EngineHost.RunFor(0.5f);
        // Halfway through a 1 s shot the test accepts x anywhere from 2 to 5, not exactly 5, so it
        // does not depend on how the tween paces its progress.
        Assert.InRange(cam.transform.position.x, 2f, 5f);
        Assert.Equal(cam.transform.position.x, _look.transform.position.x);
        Assert.Equal(10f, _look.transform.position.z);
        Assert.Equal(CameraState.CAM_STATE_INTRO_PLAYERS_1, cam.camera_state);

        // 0.5 + 0.7 = 1.2 s is past the 1 s shot, so the camera is 0.2 s into INTRO_PLAYERS_2 and
        // percentage is at most 0.2.
        EngineHost.RunFor(0.7f);
        Assert.Equal(CameraState.CAM_STATE_INTRO_PLAYERS_2, cam.camera_state);
        Assert.True(cam.isStartAni);
        Assert.InRange(cam.percentage, 0f, 0.2f);

        // INTRO_PLAYERS_2 only starts again when its shot loops.
        EngineHost.RunFor(1.2f);
        // After 2.4 s in all, the second shot has ended but the state stays on INTRO_PLAYERS_2.
        Assert.False(cam.isStartAni);
        Assert.Equal(CameraState.CAM_STATE_INTRO_PLAYERS_2, cam.camera_state);
    }

    [Fact]
    public void ShotsChainByStateAndPlace()
    {
        // The award chain below depends on the finishing order and on the player's own line.
        BaseGame.ranking = new[] { 2, 0, 1 };
        BaseGame.myLineNumber = 0;
        ActionCamera cam = Scene(CameraState.CAM_STATE_AWARD_1, 1f);
        EngineHost.RunFor(1.5f);
        Assert.Equal(CameraState.CAM_STATE_AWARD_3, cam.camera_state);
        EngineHost.RunFor(1f);
        Assert.Equal(CameraState.CAM_STATE_AWARD_1, cam.camera_state);

        // StartMoving switches shots mid-run, and RECORD_3 is expected to hand over to RECORD_1.
        cam.StartMoving(CameraState.CAM_STATE_RECORD_3);
        EngineHost.RunFor(1.5f);
        Assert.Equal(CameraState.CAM_STATE_RECORD_1, cam.camera_state);

        // A looping tween never finishes, so its shot never hands over.
        cam._path[(int)CameraState.CAM_STATE_PLAY_1]._loopType = iTween.LoopType.loop;
        cam.StartMoving(CameraState.CAM_STATE_PLAY_1);
        // 2.5 s is more than twice the 1 s shot, yet the shot is still PLAY_1 and still animating.
        EngineHost.RunFor(2.5f);
        Assert.Equal(CameraState.CAM_STATE_PLAY_1, cam.camera_state);
        Assert.True(cam.isStartAni);
    }
}
