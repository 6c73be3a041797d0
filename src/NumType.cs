/// <summary>
/// How NumAdd shows its numbers: Type0 one number, Type1 two addends with an unknown sum, Type2
/// only the sum.
/// </summary>
public enum NumType
{
    Type0,
    Type1,
    Type2
}
