/// <summary>Each window's prefab is Resources/Prefab/UI/&lt;name&gt;.</summary>
public enum GameUIType
{
    GetCost,
    Dividents,
    Misson,
    turnTable,
    signin,
    walletData,
    walletExplain,
    levelUp,
    commonReward,
    OffLine,
    Setting,
    CashOut,
    CashOutSuccess,
    /// <summary>
    /// BtnBuy opens this with the HP one video added, AddVideoHP.
    /// </summary>
    AddLife
}
