// Stand-in for NGUI: the root of a UI hierarchy, found by UIWidget.root; it scales nothing, its transform keeps the scale it is given.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
