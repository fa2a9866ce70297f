/*
 * Declares an abstract MonoBehaviour base and a separate class, both with no members.
 */
using UnityEngine;

public abstract class UITouchControl : MonoBehaviour
{

}

public class UITouchControlitem
{
}
