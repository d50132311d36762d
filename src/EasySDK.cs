/*
 * Runs the game's share, feedback, billing and analytics calls from one persistent MonoBehaviour.
 * The first EasySDK to wake becomes the static instance, survives scene loads and starts billing.
 * Later copies pass their scene's UI objects to it and destroy themselves. The static Call methods
 * go through that instance to SocialSdkController, UmengController and CmBillingAndroid. A billing
 * result string that comes back to OnBillingResult grants items by pay code, updating the static
 * counters on _Runner, _CaremaMove and _GameControl, the tk2d labels and PlayerPrefs together.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Test panel with three OnGUI buttons. The EPay button buys pay code "001", which OnBillingResult
/// treats as the activation purchase.
/// </summary>
public class Demo: MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(200, 0, 150, 80), "Share"))
        {
            EasySDK.CallShare("分享内容");
        }
        if (GUI.Button(new Rect(200, 90, 150, 80), "Feedback"))
        {
            EasySDK.CallFeedBack();
        }
        if (GUI.Button(new Rect(200, 180, 150, 80), "EPay"))
        {
            EasySDK.CallPay("001",true);
        }
    }
}

public class EasySDK : MonoBehaviour
{
    
	/// <summary>
	/// Awake sets this field on the first EasySDK, or the Instance getter sets it lazily.
	/// CallShare, CallFeedBack and CallPay read the field directly rather than Instance, so an
	/// EasySDK must have woken before they are used.
	/// </summary>
	private static EasySDK instance;	
	/// <summary>
	/// 单例
	/// </summary>
	/// <value>The instance.</value>
	public static EasySDK Instance {
		get{
			if (instance == null) {
				//在场景中自动查找是否存在EasySDK,如果存在则赋值给instance,不存在则创建一个新物体并添加EasySDK返回给instance
				instance = FindObjectOfType (typeof(EasySDK)) as EasySDK;
				if (instance == null) {
					instance = new GameObject ("EasySDK").AddComponent<EasySDK> ();
				}
			}
			return instance;
		}
	}
	
    //请把要分享的图片设置成readable
    public Texture2D shareimg;

    // csharp call java game object name
    public GameObject andGameObject;
    public GameObject Activation;
    public tk2dTextMesh superCountText;
    public tk2dTextMesh safeCountText;
    public tk2dTextMesh coinPrint;
    public GameObject page1;
    public GameObject page2;
    public GameObject firstPay;
    

    // 友盟APPkey
    public string umengAppKey = "YOUR_UMENG_APPKEY";

    // 是否使用微信分享(true false)
    public bool useWeixin = true;
    // 微信AppId(注：显示在微信客户端登录上的名称为AppId)
    public string weixinAppId = "YOUR_WEIXIN_APPID";
    // 微信AppSecret(注：AppID、AppSecret是应用在微信开放平台的唯一标识码，在微信申请帐号通过审核后，可在微信公众平台登录后的开发者中心页中获得。)
    public string weixinAppSecret = "YOUR_WEIXIN_APPSECRET";
    
    // qqAppId官网appid(注：不是官网上显示的市场APPID)
    public string qqAppId = "YOUR_QQ_APPID";
    //应用的key(注：和appid是一对)
    public string qqAppSecret = "YOUR_QQ_APPSECRET";

    // 设置友盟分享标题
    public string shareTitle = "分享标题";
    // 设置友盟分享内容
    private string shareContent = "分享内容";
    // 设置友盟分享跳转URL
    public string shareUrl = "http://www.baidu.com";

    
    // 芒果的key(注：和appid是一对)
    private string adsMogoKey = "YOUR_ADSMOGO_KEY";


    private bool isPause = true;

    // 支付得到的结果用 | 分割，GameObject用来接收该结果的对象，method 接受支付的回调方法
    public string andGameResult = "OnBillingResult";

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="shareContent"></param>
    [DllImport("__Internal", EntryPoint = "_umengShare")] // ios 
    public extern static void _umengShare(string shareContent);
	
	/// <summary>
	/// 反馈
	/// </summary>
	[DllImport ("__Internal", EntryPoint = "_umengFeedBack")] // ios 
	public extern static void _umengFeedBack ();
	
	/// <summary>
	/// 初始广告
	/// </summary>
	/// <param name="adsPoint"></param>
	[DllImport ("__Internal", EntryPoint = "_initAds")] // ios 
	public extern static void _initAds (int adsPoint);
	
	/// <summary>
	/// 显示广告
	/// </summary> 
	[DllImport ("__Internal", EntryPoint = "_showAds")] // ios 
	public extern static void _showAds ();
	
	/// <summary>
	/// 隐藏广告
	/// </summary>
	[DllImport ("__Internal", EntryPoint = "_hideAds")] // ios 
	public extern static void _hideAds ();

    /// <summary>
    /// Loads both counters with a default of 3 and writes them straight back, so the keys exist
    /// from the first run; a fresh install stores superCount = 3 and safeCount = 3. This runs
    /// before the duplicate check, so a copy that is about to be destroyed still resets the shared
    /// static counters from PlayerPrefs and fills its own labels.
    /// </summary>
    void Awake()
    {
        _Runner.superCount = PlayerPrefs.GetInt("superCount", 3);
        _Runner.safeCount = PlayerPrefs.GetInt("safeCount", 3);
        PlayerPrefs.SetInt("superCount", _Runner.superCount);
        PlayerPrefs.SetInt("safeCount", _Runner.safeCount);
        superCountText.text = _Runner.superCount.ToString();
        safeCountText.text = _Runner.safeCount.ToString();

        Debug.Log("awake+++++++EasySDK");
        // Only the first EasySDK is kept across scene loads and calls InitializeApp. Copies
        // created by later scenes never initialize billing again.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            CmBillingAndroid.Instance.InitializeApp();
        }
        else if (instance != this) // 防止存在多个EasySDK单例对象
        {
            // The surviving instance takes this scene's panels and texts: its own went with the
            // last scene.
            instance.Activation = Activation;
            instance.superCountText = superCountText;
            instance.safeCountText = safeCountText;
            instance.coinPrint = coinPrint;
            instance.page1 = page1;
            instance.page2 = page2;
            instance.firstPay = firstPay;
            // This destroys the whole GameObject, not just this component, so any other components
            // on the duplicate's object go with it.
            Destroy(gameObject);
            return;

        }
    }

    /// <summary>
    /// InitUmeng must come first because it assigns UmengController.channel, which onResume reads
    /// here; until then channel is null.
    /// </summary>
    void Start()
    {
        UmengController.InitUmeng(umengAppKey);
        UmengController.onResume(umengAppKey, UmengController.channel);
        SocialSdkController.InitSocial(umengAppKey, shareTitle, shareContent, shareUrl, useWeixin);
    }

    /// <summary>
    /// Forwards pause and resume to the analytics agent. Resume passes the same key and channel as
    /// Start.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            UmengController.onPause();
        }else
        {
            UmengController.onResume(umengAppKey, UmengController.channel);
        }

        isPause = pauseStatus;
    }

    void OnApplicationQuit()
    {
        UmengController.onKillProcess();
    }

    private void UmengShare(string shareContent)
    {
        SocialSdkController.OpenShare(shareContent);
    }

    private void UmengFeedBack()
    {
        UmengController.UmengFeedBack();
    }

    /// <summary>
    /// Does nothing when andGameObject is unassigned. Otherwise it passes DoBilling the pay code,
    /// the repeat flag, an empty string, the receiver object's name and andGameResult, which is
    /// OnBillingResult by default, as the method that takes the result.
    /// </summary>
    private void AndGamePayOrder(string paycode, bool isReapt)
    {
        if (andGameObject)
        {
            Debug.Log("AndGame Pay");
            CmBillingAndroid.Instance.DoBilling(true, isReapt, paycode, string.Empty, andGameObject.name, andGameResult);
        }
    }

    public static void CallShare(string shareContent)
    {
        instance.UmengShare(shareContent);
    }

    public static void CallFeedBack()
    {
        instance.UmengFeedBack();
    }
	
	/// <summary>
	/// 调用初始化广告
	/// </summary>
	/// <param name="adsPoint"></param>
	public static void CallInitAds (int adsPoint)
	{
	}
	
	/// <summary>
	/// 调用显示广告
	/// </summary>
	public static void CallShowAds ()
	{
	}
	
	/// <summary>
	/// 调用隐藏广告
	/// </summary>
	public static void CallHideAds ()
	{

	}

    /// <summary>
    /// Rewrites the Android manifest and the iOS parameter header under Application.dataPath with
    /// the inspector values. orientationStr only affects the Android file, where readAndroidFile
    /// maps it to landscape or portrait.
    /// </summary>
    public void SSWSdkConfig(string orientationStr)  //AutoRotation Landscape  MoreLandscape Portrait
    {
        SDKUtil.AndroidConfig(shareimg, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, orientationStr);
        SDKUtil.IOSConfig(umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey);
    }

    public void ShareCallBack()
    {
        Debug.Log("UnityShareCallBack");
    }

    public static void CallPay(string paycode, bool isReapt)
    {
        instance.AndGamePayOrder(paycode, isReapt);
    }

    /// <summary>
    /// Parses a result of the form code|status, such as "002|1". values needs at least two fields,
    /// or values[1] throws. Only status "1" changes anything. Each known code raises a static
    /// counter, redraws its label and saves the new total to PlayerPrefs in the same block.
    /// Statuses "2" and "3", any other status and unknown codes all leave state as it was.
    /// </summary>
    void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        string[] values = result.Split('|');
        switch (values[1])
        {
            case "1":
                // Code 001 unlocks the game: it restores Time.timeScale to 1, hides the Activation
                // panel and persists IsActivated = 1.
                if (values[0] == "001")
                {
                    Time.timeScale = 1;
                    Activation.SetActive(false);
                    Debug.Log("Activation false");
                     _CaremaMove.isActivated = 1;
                    PlayerPrefs.SetInt("IsActivated", _CaremaMove.isActivated);
                }
                // Code 002 is the first-purchase bundle: +3 super, +3 safe and +3000 coins, then
                // hasFirstPayed is stored as 1 and the firstPay offer is hidden. Starting from 3,
                // 3 and 0, it leaves 6, 6 and 3000.
                if (values[0] == "002")
                {
                    _Runner.superCount += 3;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                    _Runner.safeCount += 3;
                    PlayerPrefs.SetInt("safeCount", _Runner.safeCount);
                    safeCountText.text = _Runner.safeCount.ToString();
                    _Runner.coinCount += 3000;
                    PlayerPrefs.SetInt("Coin", _Runner.coinCount);
                    coinPrint.text = _Runner.coinCount.ToString();
                    _GameControl.hasFirstPayed = 1;
                    PlayerPrefs.SetInt("hasFirstPayed", _GameControl.hasFirstPayed);
                    firstPay.SetActive(false);
                }
                // Codes 003 to 010 only add to superCount, by 5, 15, 25, 35, 50, 80, 100 and 150
                // respectively.
                if (values[0] == "003")
                {
                    _Runner.superCount += 5;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "004")
                {
                    _Runner.superCount += 15;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "005")
                {
                    _Runner.superCount += 25;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "006")
                {
                    _Runner.superCount += 35;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "007")
                {
                    _Runner.superCount += 50;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "008")
                {
                    _Runner.superCount += 80;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "009")
                {
                    _Runner.superCount += 100;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                if (values[0] == "010")
                {
                    _Runner.superCount += 150;
                    superCountText.text = _Runner.superCount.ToString();
                    PlayerPrefs.SetInt("superCount", _Runner.superCount);
                }
                // Codes 011 to 013 add 5, 20 and 60 to safeCount.
                if (values[0] == "011")
                {
                    _Runner.safeCount += 5;
                    PlayerPrefs.SetInt("safeCount", _Runner.safeCount);
                    safeCountText.text = _Runner.safeCount.ToString();
                }
                if (values[0] == "012")
                {
                    _Runner.safeCount += 20;
                    PlayerPrefs.SetInt("safeCount", _Runner.safeCount);
                    safeCountText.text = _Runner.safeCount.ToString();
                }
                if (values[0] == "013")
                {
                    _Runner.safeCount += 60;
                    PlayerPrefs.SetInt("safeCount", _Runner.safeCount);
                    safeCountText.text = _Runner.safeCount.ToString();
                }
                // Codes 014 to 016 add 1000, 3000 and 10000 to _Runner.coinCount, which is saved
                // under the Coin key.
                if (values[0] == "014")
                {
                    _Runner.coinCount += 1000;
                    PlayerPrefs.SetInt("Coin", _Runner.coinCount);
                    coinPrint.text = _Runner.coinCount.ToString();
                }
                if (values[0] == "015")
                {
                    _Runner.coinCount += 3000;
                    PlayerPrefs.SetInt("Coin", _Runner.coinCount);
                    coinPrint.text = _Runner.coinCount.ToString();
                }
                Debug.Log(result[0]);
                if (values[0] == "016")
                {

                    Debug.Log("CallBack 16");
                    _Runner.coinCount += 10000;
                    PlayerPrefs.SetInt("Coin", _Runner.coinCount);
                    coinPrint.text = _Runner.coinCount.ToString();
                }
                break;
            case "2":
                break;
            case "3":
                if (values[0] == "003")
                {
                }
                break;
        }
    }

    /// <summary>
    /// Aligns the game's audio with the billing SDK's music flag. Only bgMusicState is tested, and
    /// the music and sound-effect states are toggled together whenever it disagrees. If the flag is
    /// true and music is off, both are toggled once; if the flag is false and music is not off, the
    /// same happens. When they already agree, nothing changes.
    /// </summary>
    public static void CheckGameBackgroundMusic()
    {
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOff)
            {
                PlayerPrefsController.Instance.ChangeBgMusicState();
                PlayerPrefsController.Instance.ChangeSoundEffectState();
            }
            Debug.Log("IsMusicEnabled=true");
        }
        else
        {
            if (PlayerPrefsController.Instance.bgMusicState != AudioState.turnOff)
            {
                PlayerPrefsController.Instance.ChangeBgMusicState();
                PlayerPrefsController.Instance.ChangeSoundEffectState();
            }
            Debug.Log("IsMusicEnabled=false");
        }
    }
    /// <summary>
    /// Redraws both counters every frame, so changes any script makes to _Runner's counts show
    /// without a direct label update. On Android the back key arrives as KeyCode.Escape and hands
    /// exit to ExitWithUI.
    /// </summary>
    void Update()
    {
        superCountText.text = _Runner.superCount.ToString();
        safeCountText.text = _Runner.safeCount.ToString();
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            CmBillingAndroid.Instance.ExitWithUI();
        }
    }
}
