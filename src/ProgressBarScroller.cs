using UnityEngine;

/// <summary>
/// Moves the value of the progress bar on its object towards a target over frames, so a gauge
/// slides to a new value instead of jumping.
/// </summary>
public class ProgressBarScroller : MonoBehaviour
{
	/// <summary>The share of the whole bar it moves in a second.</summary>
	public float speed = 1f;

	private UIProgressBar _progressBar;
	private float _target;

	void Awake()
	{
		_progressBar = GetComponent<UIProgressBar>();
	}

	public void SetTarget(float value)
	{
		_target = Mathf.Clamp01(value);
	}

	void Update()
	{
		_progressBar.Value = Mathf.MoveTowards(_progressBar.Value, _target, speed * Time.deltaTime);
	}
}
