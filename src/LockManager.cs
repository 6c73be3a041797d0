using UnityEngine;

/// <summary>
/// The LockPanel prefab's parent gate. A swipe on its MoveUnlock slider calls OnUserCenter, then
/// the slider closes the panel (MoveUnlock destroys its grandparent, so the slider sits two levels
/// under the panel).
/// </summary>
public class LockManager : MonoBehaviour
{
    public delegate void UserCenter();
    public UserCenter OnUserCenter;

    public MoveUnlock moveUnlock;

    void Start()
    {
        // The slider gets this method rather than the delegate's current value, so OnUserCenter
        // may be set at any time before the swipe.
        moveUnlock.OnMoveHandler = OnMove;
    }

    void OnMove()
    {
        if (OnUserCenter != null) OnUserCenter();
    }
}
