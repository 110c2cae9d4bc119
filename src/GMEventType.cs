/// <summary>
/// Names of the game-wide events dispatched through GameEventConter.
/// </summary>
public enum GMEventType
{
    UpdateBottomBox,
    HideAllBall,
    ShowAllBall,
    SynthesisAni,
    UnLock_Hecheng,
    ShowHand_TopCashOut
}
