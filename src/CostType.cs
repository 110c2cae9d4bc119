/// <summary>Where a reward comes from.</summary>
public enum CostType
{
    rewardZone_Min,
    rewardZone_Big,
    miniGoldZone,
    middleGoldZone,
    bigGoldZone,
    heCheng,
    lihongBao,
    qiPan
}
