// Stand-in for the Windows ads plug-in's WindowsScript component: the game only holds references
// to it, so it is an empty component.
using UnityEngine;

public class WindowsScript : MonoBehaviour
{
}
