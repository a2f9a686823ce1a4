using UnityEngine;

/// <summary>
/// The board camera's controller, the type MenuInputControls refers to; nothing in this version calls it.
/// </summary>
public class CameraController : MonoBehaviour
{
}
