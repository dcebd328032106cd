/// <summary>
/// Pairs a gold amount with its cGoldType as one value.
/// </summary>
public struct cGoldCount
{
    public float GoldCount;
    public cGoldType GoldType;

    public cGoldCount(float _GoldCount, cGoldType _GoldType)
    {
        GoldCount = _GoldCount;
        GoldType = _GoldType;
    }
}
