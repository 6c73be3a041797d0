/// <summary>
/// One number of Level2's train or plane: num is its value, supply marks a number the child must
/// put back in.
/// </summary>
public class NumInfo
{
    public int num;
    public bool supply;
}
