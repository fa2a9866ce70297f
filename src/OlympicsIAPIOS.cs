using UnityEngine;

/// <summary>
/// The App Store side of the shop (on "OlympicsIAPIOS", kept across scenes). The shop finds it on
/// that market; it buys nothing through it (USDPaymentVaProduct has no APPLE purchase).
/// </summary>
public class OlympicsIAPIOS : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
