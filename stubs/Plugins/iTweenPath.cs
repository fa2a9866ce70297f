// Stand-in for iTweenPath, the path component of the tweening plug-in: a list of nodes
// that the scene sets up and the game reads, moves and hands to iTween as an array.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();
}
