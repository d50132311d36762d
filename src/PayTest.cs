/*
 * Shop screen handlers. They flip between two shop pages, close the shop and restore normal time,
 * and start a purchase through EasySDK.CallPay with a fixed item code for each handler.
 */
using UnityEngine;


public class PayTest : MonoBehaviour {
	public tk2dTextMesh superCountText;
	public tk2dTextMesh safeCountText;
	public tk2dTextMesh coinPrint;
	
	public GameObject page1;
	public GameObject page2;
	
	public GameObject firstPay;

	// Use this for initialization
	void Start () {
	
	}
	
	void FPQ(){
		
		// This is the only request here made with false as the second argument.
		EasySDK.CallPay("002",false);
	}
	void FPE(){
		// Hides the offer panel without requesting any payment.
		firstPay.SetActive(false);
	}
	
	
	void GoBack(){
		page1.SetActive(false);
		page2.SetActive(false);
		// Closing the shop restores normal time and clears isShop together, so the game does not
		// stay frozen after leaving the shop.
		Time.timeScale = 1;
		_GameControl.isShop = false;
	}
	void Next(){
		page1.SetActive(false);
		page2.SetActive(true);
	}
	
	void Before(){
		page1.SetActive(true);
		page2.SetActive(false);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
	}

	void FS1(){
		EasySDK.CallPay("003",true);
	}
	void FS2(){
		EasySDK.CallPay("004",true);
	}
	void FS3(){
		EasySDK.CallPay("005",true);
	}
	void FS4(){
		EasySDK.CallPay("006",true);
	}
	void FS5(){
		EasySDK.CallPay("007",true);
	}
	void FS6(){
		EasySDK.CallPay("008",true);
	}
	/// <summary>
	/// There is no FS7, so the item codes stay consecutive and FS8 requests "009".
	/// </summary>
	void FS8(){
		EasySDK.CallPay("009",true);
	}
	void FS9(){
		EasySDK.CallPay("010",true);
	}
	
	void SS1(){
		EasySDK.CallPay("011",true);
	}
	void SS2(){
		EasySDK.CallPay("012",true);
	}
	void SS5(){
		EasySDK.CallPay("013",true);
	}
	void SC1(){
		EasySDK.CallPay("014",true);
	}
	void SC2(){
		EasySDK.CallPay("015",true);
	}
	void SC5(){
		Debug.Log("Call Pay 16 Start");
		EasySDK.CallPay("016",true);
		Debug.Log("Call Pay 16 End"); }
}
