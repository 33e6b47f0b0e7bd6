using UnityEngine;

/// <summary>
/// Referenced by GameController; nothing calls into it.
/// </summary>
public class WinningAnimationHandler : MonoBehaviour
{
}
