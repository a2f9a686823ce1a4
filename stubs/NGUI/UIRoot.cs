// Stand-in for NGUI: the root of a UI hierarchy; its transform's scale maps widget units to world units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
