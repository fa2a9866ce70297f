/*
 * Checks guide hints, screen-size layout fixes, the help scroll-bar fade and HelpAnimator timing,
 * each on scene objects built here or by the HelpSceneTest helpers. The guide test follows
 * UISwimGuide and GameGuide through the saved isguide setting. The layout tests run IpadGUICamera
 * over named menu and title objects at several resolutions. The last two advance engine time frame
 * by frame and read alpha or the shown state.
 */
using UnityEngine;
using Xunit;

public class GuideAndLayoutTests : HelpSceneTest
{
	/// <summary>
	/// A hint that is shown reads ACTIVE on its button, and a hidden one reads NORMAL.
	/// </summary>
	static UIButton.CONTROL_STATE State(string name) { return Get<UIButton>(name).controlState; }

	[Fact]
	public void HintsShowAndHideWithTheSavedGuideSetting()
	{
		LoadScene("Swimming");
		BaseGame.gameIndex = (int)CM_EVENT.SWIM_MEDLEY_FREESTYLE;
		foreach (string name in new[] { "SwimReady", "SwimGo", "SwimTurn", "Freestyle", "Butterfly" })
			Make(name).AddComponent<UIButton>();
		UIGuide guide = Make("SwimGuide").AddComponent<UISwimGuide>();
		EngineHost.RunFrame(0.1f);

		// Hint indices follow the order the buttons were made above. After showing 0 and then 2,
		// only SwimTurn is ACTIVE, because the later hint replaces the earlier one.
		guide.ShowGuideUI(0, true);
		guide.ShowGuideUI(2, true);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("SwimReady"));
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, State("SwimTurn"));
		// Hiding and showing the current hint leaves it current, so it comes back ACTIVE.
		guide.SetVisibleCurrentGuide(false);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("SwimTurn"));
		guide.SetVisibleCurrentGuide(true);
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, State("SwimTurn"));
		guide.ShowGuideUI(0, false);
		guide.ShowGuideUI(2, false);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("SwimTurn"));

		// the scene's hint art stays while the guide is on
		GameObject art = Make("guide art");
		art.AddComponent<Renderer>();
		art.AddComponent<GameGuide>();
		Assert.True(art.GetComponent<Renderer>().enabled);

		// guide turned off: a shown hint goes off and no other comes up
		guide.ShowGuideUI(1, true);
		// The guide setting is saved off between two calls. The hint shown before goes NORMAL and
		// hint 3 never comes up.
		GameSaveLoad.instance.Get_Data().isguide = false;
		GameSaveLoad.instance.Save();
		guide.ShowGuideUI(3, true);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("SwimGo"));
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("Freestyle"));

		// the hint art: hidden in the swimming scene, switched off in the others
		art = Make("guide art");
		art.AddComponent<Renderer>();
		Make("arrow", art).AddComponent<Renderer>();
		art.AddComponent<GameGuide>();
		Assert.True(art.active);
		Assert.False(art.GetComponent<Renderer>().enabled);
		Assert.False(art.transform.GetChild(0).GetComponent<Renderer>().enabled);
		LoadScene("Archery");
		BaseGame.gameIndex = (int)CM_EVENT.ARCHERY;
		// The saved setting, still off, is loaded again after the scene change. In Archery the new
		// guide art is then deactivated outright.
		GameSaveLoad.instance.Load();
		art = Make("guide art");
		art.AddComponent<GameGuide>();
		Assert.False(art.active);
	}

	[Fact]
	public void ScreenFixMovesAndScalesTheMenuForOtherScreenSizes()
	{
		float[][] expected = {
			// width, height: bottom bar y, help title x, locker/shop/trophy scale
			new[] { 800f, 480f, -8.71f, -12.3f, 1.2f, 1.2f, 0.93f },
			new[] { 1024f, 600f, -8.72f, -12.63947f, 1.3f, 1.3f, 1.3f },
		};
		// For each row the resolution is set first, and then MenuLayout rebuilds the scene so
		// IpadGUICamera adjusts fresh objects.
		foreach (float[] e in expected)
		{
			Screen.SetResolution((int)e[0], (int)e[1], true);
			GameObject[] o = MenuLayout();
			Assert.Equal(e[2], o[0].transform.localPosition.y);
			// the top bar's left side on the camera's left edge: 6 * 800/480 = 10 or 6 * 1024/600 = 10.24
			Assert.Equal(-6f * e[0] / e[1] - 1f, o[1].transform.localPosition.x, 4);
			// The bar buttons move to y 3.65 at both sizes.
			Assert.Equal(3.65f, o[2].transform.localPosition.y);
			Assert.Equal(new Vector3(e[3], 3.3f, 0f), o[3].transform.localPosition);
			Assert.Equal(e[4], o[4].transform.localScale.x);
			Assert.Equal(e[5], o[5].transform.localScale.x);
			Assert.Equal(e[6], o[6].transform.localScale.x);
		}

		// At 960x640 no object is moved or scaled: each keeps (1, 1, 0) and scale one.
		Screen.SetResolution(960, 640, true);
		foreach (GameObject go in MenuLayout())
		{
			Assert.Equal(new Vector3(1f, 1f, 0f), go.transform.localPosition);
			Assert.Equal(Vector3.one, go.transform.localScale);
		}
	}

	/// <summary>The menu scene's named objects at (1, 1), under a parent at x 1, and its UI camera with IpadGUICamera.</summary>
	static GameObject[] MenuLayout()
	{
		// The scene is loaded first and IpadGUICamera is added last, so every object it adjusts
		// already exists in menu_main.
		LoadScene("menu_main");
		GameObject bars = Make("bars");
		bars.transform.localPosition = new Vector3(1f, 0f, 0f);
		GameObject trophy = Make("trophy_bg_pannel", Make("UI trophy_root", Make("UI_Manager")));
		string[] names = { "02_bottom_bar", "01_top_bar", "barButtons", "01_helptitle", "LockerBG", "ShopBG", "00_BackGround" };
		var objects = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Index 6, the background, goes under the trophy chain; all the others go under bars.
			objects[i] = Make(names[i], i == 6 ? trophy : bars);
			objects[i].transform.localPosition = new Vector3(1f, 1f, 0f);
		}
		GameObject ui = Make("UI camera");
		Camera camera = ui.AddComponent<Camera>();
		// Size 6 is the half-height behind the left-edge check in the test above.
		camera.orthographicSize = 6f;
		ui.AddComponent<UIManager>().rayCamera = camera;
		ui.AddComponent<IpadGUICamera>();
		return objects;
	}

	[Fact]
	public void ScreenFixSetsTheTitleCamera()
	{
		LoadScene("Title");
		Screen.SetResolution(1024, 600, true);
		Make("title_loading_panel");
		GameObject ui = Make("UI camera");
		UIManager manager = ui.AddComponent<UIManager>();
		manager.rayCamera = ui.AddComponent<Camera>();
		ui.AddComponent<IpadGUICamera>();
		// At 1024x600 in Title, the camera's size becomes 9 and the loading panel moves to y 0.66.
		Assert.Equal(9.0f, manager.rayCamera.orthographicSize);
		Assert.Equal(0.66f, GameObject.Find("title_loading_panel").transform.localPosition.y);
	}

	[Fact]
	public void ScrollBarKnobFadesInWhileTheListIsPressed()
	{
		LoadScene("menu_main");
		Sound();
		MainHelp();
		EngineHost.RunFor(1.2f);
		UIScrollList list = Get<UIScrollList>("01_helpAboutTab list");
		UIScrollKnob knob = list.slider.GetKnob();
		// After 1.2 s with no input, the knob is fully transparent.
		Assert.Equal(0f, knob.color.a);

		list.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS });
		EngineHost.RunFrame(0.1f);
		// Alpha reaches 0.4 one 0.1 s frame after the press and full after 0.2 s more. A release
		// on an item fades it back to 0 within 0.3 s.
		Assert.Equal(0.4f, knob.color.a, 4);
		EngineHost.RunFor(0.2f);
		Assert.Equal(1f, knob.color.a);
		// the list's items were given the same handler
		((UIListItemContainer)list.GetItem(0)).OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE });
		EngineHost.RunFor(0.3f);
		Assert.Equal(0f, knob.color.a);
	}

	[Fact]
	public void HelpAnimatorStepsItsFramesAfterTheStartDelayAndHoldsTheEnd()
	{
		GameObject go = Make("animated help");
		UIStateToggleBtn toggle = go.AddComponent<UIStateToggleBtn>();
		toggle.states = new[] { "a", "b", "c", "d" };
		HelpAnimator animator = go.AddComponent<HelpAnimator>();
		animator._toggleBtn = toggle;
		// The animator uses 8 frames, a 0.25 s start and end delay, and an extra 0.25 s wait on
		// frame 1.
		animator._frame = 8;
		animator._startDelay = 0.25f;
		animator._endDelay = 0.25f;
		animator._delayFrames = new[] { 1 };
		animator._delays = new[] { 0.25f };

		var shown = new System.Collections.Generic.List<int>();
		// Nine 0.125 s frames record ShownState each time, to match against the expected per-frame
		// sequence.
		for (int i = 0; i < 9; i++)
		{
			EngineHost.RunFrame(0.125f);
			shown.Add(toggle.ShownState);
		}
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 2, 2, 2, 1 }, shown);
	}
}
