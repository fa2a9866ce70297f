/// <summary>
/// The China Mobile side of the shop (on "OlympicsIAPChina", kept across scenes): the store runs
/// on the device as Google Play does, so its purchases go the Android way.
/// </summary>
public class OlympicsIAPChina : OlympicsIAPAndroid
{
}
