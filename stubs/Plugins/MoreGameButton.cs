// Stand-in for the SDK's cross-promotion button (runs the game's code here; not the SDK).
using UnityEngine;

public class MoreGameButton : MonoBehaviour
{
}
