/// <summary>
/// Direction the claw machine's rocker reports: Rocker sends it through OnMove, and
/// DollMachinePanel moves the claw while it is not STOP.
/// </summary>
public enum MoveType
{
    STOP,
    LEFT,
    RIGHT
}
