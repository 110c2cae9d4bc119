/// <summary>Daily sign-in for GetAddCoin(Interstitial).</summary>
public class SigninWindow : BaseUI
{
    public void OnClickSignin()
    {
        // Pays only when GetSigninType returns 0; otherwise the button just closes the window.
        if (SyGameSigninData.GetSigninType() == 0)
        {
            SyGameSigninData.Signin();
            SyGameBasicData.NowScore += SyGameBasicData.GetAddCoin(adType.Interstitial);
            GameEventConter.Instance.DispatchEvent(GMEventType.UpdateBottomBox);
        }
        Hide();
    }
}
