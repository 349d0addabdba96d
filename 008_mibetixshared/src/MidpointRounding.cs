/// <summary>
/// Global-namespace enum repeating the values of System.MidpointRounding's ToEven and AwayFromZero.
/// </summary>
public enum MidpointRounding
{
    ToEven = 0,
    AwayFromZero = 1
}
