using UnityEngine;

/// <summary>
/// The looks a character can take; the hair colour follows from gender and hair index.
/// </summary>
public class Avatar
{
	private static Avatar _instance = null;

	// RGBA, one row per hair style of each gender.
	private readonly Vector4[] _maleHairColor = new Vector4[] {
		new Vector4(0.10f, 0.08f, 0.06f, 1f),
		new Vector4(0.45f, 0.30f, 0.15f, 1f),
		new Vector4(0.85f, 0.70f, 0.40f, 1f),
		new Vector4(0.55f, 0.20f, 0.10f, 1f),
	};
	private readonly Vector4[] _femaleHairColor = new Vector4[] {
		new Vector4(0.12f, 0.09f, 0.07f, 1f),
		new Vector4(0.60f, 0.40f, 0.20f, 1f),
		new Vector4(0.95f, 0.85f, 0.55f, 1f),
		new Vector4(0.70f, 0.25f, 0.15f, 1f),
	};

	public static Avatar instance()
	{
		if (_instance == null)
			_instance = new Avatar();
		return _instance;
	}

	/// <summary>
	/// Hair indices past the table wrap round.
	/// </summary>
	public Vector4 GetHairColor(BaseChar.EN_GENDER gender, int hairIndex)
	{
		Vector4[] colors = gender == BaseChar.EN_GENDER.DEF_MALE ? _maleHairColor : _femaleHairColor;
		return colors[hairIndex % colors.Length];
	}
}
