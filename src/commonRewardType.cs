/// <summary>
/// The two level-up reward kinds, SyntherisLevelUp first with value 0.
/// </summary>
public enum commonRewardType
{
    SyntherisLevelUp,
    BuildLevelUp
}
