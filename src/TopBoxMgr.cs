/*
 * Runs the top bar. It shows the player's gold every frame, loads the head image from a local
 * cache or the network, places the bar by screen aspect ratio, and manages the cash-out red point
 * and guide hand. When the app pauses or quits, it saves offline data and uploads player info. On
 * enable or resume it reloads offline data and opens the offline window half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Networking;

public class TopBoxMgr : MonoBehaviour
{
	public Image ImgHead;//用户头像
	public Text lbPlayGold;
	public GameObject Tixian_RedPoint;
	public GameObject Tixian_Hand;
	public GameObject LocalTips;
    void Awake()
    {
		Input.multiTouchEnabled = false; //防止多点触摸
    }

    // Start is called before the first frame update
    void Start()
    {
		GameEventConter.Instance.AddEvent(GMEventType.ShowHand_TopCashOut, ShowHand);
		RectTransform rtran = transform.GetComponent<RectTransform>();
		Vector3 PS = rtran.anchoredPosition;
		// Height over width is rounded to two places. For example, 1920 x 1080 gives 1.78 and y
		// -120, and 2340 x 1080 gives 2.17 and y -200. Ratios below 1.78, other than 1.6, keep the
		// anchored y unchanged.
		float ratio = (float)Screen.height / Screen.width;
		ratio = (float)System.Math.Round(ratio,2);
		if(ratio == 1.6f)
		{
			PS.y = -120;
		}
		else if(ratio == 1.78f)
		{
			PS.y = -120;
		}
		else if(ratio > 1.78f)
		{
			PS.y = -200;
		}
		rtran.anchoredPosition = PS;
		SetUserInfo ();
		Tixian_RedPoint.SetActive(syGameOtherData.IsShowTixianPoint);
		ShowHand();
		LocalTips.SetActive(SyGameDataMgr.isLocal);
    }

	/// <summary>
	/// While the guide counter is 0, the hand follows the score threshold. Once the counter is
	/// nonzero, the hand is hidden and this handler unsubscribes, but only if the hand was still
	/// visible.
	/// </summary>
	void ShowHand(object[] args = null){
		if(syGameOtherData.IsShowTixianGuide == 0)
		{
			// Compares NowScore against getMiniMoney(0) times 100; for example, a minimum of 0.3
			// needs a score above 30.
			bool show = SyGameBasicData.NowScore>SyGameCashDictiorData.getMiniMoney(0)*100;
			Tixian_Hand.SetActive(show);
		}else if(Tixian_Hand.activeSelf){
			Tixian_Hand.SetActive(false);
			GameEventConter.Instance.RemoveEvent(GMEventType.ShowHand_TopCashOut, ShowHand);
		}
	}
	
	void OnEnable()
    {
		SyGameOfflineData.loading_UserData ();
		// The check runs after 0.5 seconds, and the offline window opens only if
		// SyGameOfflineData.isShowWindow() is true and PlayerGuide is past 2.
		Invoke ("gotoOffLineWindow", 0.5f);
    }
    public void SetUserInfo()
    {
        if (SyGameUseInfo.myData.headImgUrl != "")
        {
            GetImage(ImgHead, SyGameUseInfo.myData.headImgUrl);
        }
    }

    // Update is called once per frame
    void Update()
    {
		lbPlayGold.text = Utils.SwithToString (SyGameBasicData.PlayerGold);

    }

	void gotoOffLineWindow(){
		if (SyGameOfflineData.isShowWindow () && SyGameBasicData.PlayerGuide > 2) {
			UIMgr.ins.ShowUI (GameUIType.OffLine);
		}
	} 

    public void ClearAllPlayer()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("<!------清除用户数据------->");

    }

	public void OpenCastOutWindow() 
	{
		AsMgr.ins.statisticalYMEvents("tixian_click", "1");
        UIMgr.ins.ShowUI(GameUIType.CashOut);
        //新手引导
        NewplayerMaskMgr._Ins.closeMask();
		if(syGameOtherData.IsShowTixianPoint){
			syGameOtherData.IsShowTixianPoint = false;
			Tixian_RedPoint.SetActive(false);
		}
		// Incrementing the guide counter before calling ShowHand makes ShowHand hide the hand and
		// stop listening for ShowHand_TopCashOut.
		if(syGameOtherData.IsShowTixianGuide == 0 && SyGameBasicData.NowScore>SyGameCashDictiorData.getMiniMoney(0)*100){
			syGameOtherData.IsShowTixianGuide++;
			ShowHand();
		}
		AsMgr.ins.statisticalYMEvents("mian_click", "提现");
		
	}
	public void OpenDividentsWindow()
	{
		UIMgr.ins.ShowUI(GameUIType.Dividents);
	}

    public void OpenSettingsWindow()
    {
		UIMgr.ins.ShowUI(GameUIType.Setting);
		AsMgr.ins.statisticalYMEvents ("mian_click", "设置");
    }

	/// <summary>
	/// Pausing saves offline data and uploads player info; resuming reloads that data and re-checks
	/// the offline window, as OnEnable does.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){//程序被挂起调用的方法
		if (pauseStatus) {
			SyGameOfflineData.writeData ();
			NetMgr.uploadInfo();
		} else {
			SyGameOfflineData.loading_UserData ();
			Invoke ("gotoOffLineWindow", 0.5f);
		}
	}
	void OnApplicationQuit() {
		SyGameOfflineData.writeData ();
		NetMgr.uploadInfo();
	}

	public void GetImage(Image ImageSprite,string url)
	{
		// The cache file name is the MD5 of the URL; a cached image is loaded through Resources,
		// and otherwise it is downloaded.
		string fileName = NetMgr.GetMD5(url);
		if(File.Exists(Application.dataPath + @"/RaccoonRescue/Resources/png/DownloadPng/" + fileName + @",png"))
		{
			Sprite ImgSpr = Resources.Load("png/DownloadPng/" + fileName, typeof(Sprite)) as Sprite;
			ImageSprite.sprite = ImgSpr;
		}
		else
			StartCoroutine(DownloadImage(ImageSprite, url));
	}

	  
    IEnumerator DownloadImage(Image ImageSprite, string url)
	{  
		UnityWebRequest www = UnityWebRequest.Get(url);
		DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
		www.downloadHandler = downloadTexture;
		yield return www.SendWebRequest();

		Texture2D texture = null;
			
		// On a network or HTTP error, the Image keeps its current sprite and nothing is saved; the
		// request is disposed in both cases.
		if (!www.isNetworkError && !www.isHttpError)
		{
			texture = downloadTexture.texture;
			// Pivot (0, 0) is the sprite's bottom-left corner.
			Sprite ImgSpr = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
			ImageSprite.sprite = ImgSpr; 
			string fileName = NetMgr.GetMD5(url) + ".png";

			SaveTextureToFile(texture, fileName);
		}
		www.Dispose();
	}

     void SaveTextureToFile(Texture2D texture,string fileName) 
	{
		/** 图片编码 **/
		byte[] bytes = texture.EncodeToPNG ();
		// Writes under Application.dataPath and creates the folder first; FileMode.Create
		// overwrites an earlier file of the same name.
		string _path = Application.dataPath + @"/RaccoonRescue/Resources/png/DownloadPng/";
		if(!Directory.Exists(_path))
			Directory.CreateDirectory(_path);
		/** 读写文件**/
		FileStream file = File.Open (_path + fileName, FileMode.Create);
		BinaryWriter writer = new BinaryWriter (file);
		writer.Write (bytes);
		file.Close ();
	}

	
	
}
