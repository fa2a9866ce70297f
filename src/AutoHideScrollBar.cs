using UnityEngine;

/// <summary>
/// Fades the scroll list's knob in while the list is pressed and out after release.
/// </summary>
public class AutoHideScrollBar : MonoBehaviour
{
	public enum STATE
	{
		NONE,
		SHOW,
		HIDE,
	}

	private UIScrollList _parent = null;	// 부모 스크롤.
	private UISlider _scrollBar = null;		// 부모 스크롤바

	private STATE _state = STATE.HIDE;
	private float _alpha = 0.0f;

	private float _addDelegateTime = 0.0f;	// 새로 추가되는 스크롤 이벤트 관리.

	//=========================================================================================================================

	// 스크롤 눌리거나 열릴때 이벤트.
	void InputDelegate(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;

		// 눌림때
		if (evt == POINTER_INFO.INPUT_EVENT.PRESS)
			_state = STATE.SHOW;
		else if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || evt == POINTER_INFO.INPUT_EVENT.TAP)
			_state = STATE.HIDE;
	}

	//=========================================================================================================================

	void Awake()
	{
		// 부모 스크롤 검색.
		this._parent = gameObject.GetComponent<UIScrollList>();
		if (this._parent != null)
		{
			// 스크롤바 검색.
			this._scrollBar = this._parent.slider;
			if (this._scrollBar != null)
			{ // 이벤트 핸들러 추가.
				// Events on the list itself; items get the delegate separately in
				// SetInputDelegate.
				this._parent.AddInputDelegate(this.InputDelegate);
			}
		}
	}

	void Start()
	{
	}

	void SetInputDelegate()
	{
		for (int i = 0; i < this._parent.Count; ++i)
		{
			IUIListObject item = this._parent.GetItem(i);
			// Removing first keeps an item from holding the delegate twice when this runs again.
			item.RemoveInputDelegate(this.InputDelegate);
			item.AddInputDelegate(this.InputDelegate);
		}
	}

	void OnEnable()
	{
		if (this._parent == null)
		{ // 부모 없으면.
			return;
		}
		if (this._scrollBar == null)
		{ // 스크롤바 없으면.
			// 스크롤바 검색.
			this._scrollBar = this._parent.slider;
			if (this._scrollBar == null)
			{ // 스크롤바 없으면.
				return;
			}
			// 스크롤바 있으면.
			this.SetInputDelegate();
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (this._parent == null)
		{ // 부모 없으면.
			return;
		}
		if (this._scrollBar == null)
		{ // 스크롤바 없으면.
			// 스크롤바 검색.
			this._scrollBar = this._parent.slider;
			if (this._scrollBar == null)
			{ // 스크롤바 없으면.
				return;
			}
			// 스크롤바 있으면.
			this.SetInputDelegate();
		}

		// 새로 추가된 게임 오브젝트들이 이 스크립트를 가지고 있지 않기 때문에.
		// 자기 스크립트가 없은 게임 오브젝트는 InputDelegate 리스너 안미는 문제 발생.
		// 그래서 강제로 Input delegate 넣음.
		if (this._state == STATE.NONE)
		{
			// 이벤트 새로 추가.
			this._addDelegateTime += Time.deltaTime;
			// 초당 1번씩 액션시.
			if (this._addDelegateTime > 1.0f)
			{
				this._addDelegateTime = 0.0f;
				this.SetInputDelegate();
			}
		}

		//=========================================================

		switch (this._state)
		{
			case STATE.SHOW:
				{
					// Rate 4 per second: a full fade from 0 to 1 takes 0.25 seconds.
					this._alpha += Time.deltaTime * 4.0f;
					this._alpha = Mathf.Min(this._alpha, 1.0f);
					if (this._alpha >= 1.0f)
					{ // 알파값이 1.0 이 되면.
						// NONE holds the reached alpha and lets the periodic delegate refresh run.
						this._state = STATE.NONE;
					}
				}
				break;

			case STATE.HIDE:
				{
					this._alpha -= Time.deltaTime * 4.0f;
					this._alpha = Mathf.Max(this._alpha, 0.0f);
					if (this._alpha <= 0.0f)
					{ // 알파값이 0.0 이 되면.
						this._state = STATE.NONE;
					}
				}
				break;
		}
	}


	void LateUpdate()
	{
		if (this._scrollBar == null)
		{ // 스크롤바가 없으면.
			return;
		}
		// Applied every frame, so the knob always shows the current alpha.
		this._scrollBar.GetKnob().SetColor(new Color(1.0f, 1.0f, 1.0f, this._alpha));
	}
}
