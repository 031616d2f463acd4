/*
 * Two-button prompt panel. Yes calls the SDK manager's PVP handler before closing, and either
 * button closes it: closing saves "GemBattleFavorite" as 1, runs the callback given to SetAC, then
 * destroys the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FavoritePanelUI : MonoBehaviour
{
	private Action myAC;
	void Start () 
	{
		transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(OnClickYesBtn);
		transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(OnClickNoBtn);
	}

	public void SetAC(Action ac)
	{
		myAC = ac;
	}

	void OnClickYesBtn()
	{
		TDAA_SDKManager.Ins.OnClickPVPBtn();
		Close();
	}

	void OnClickNoBtn()
	{
		Close();
	}

	void Close()
	{
		PlayerPrefs.SetInt("GemBattleFavorite",1);
		// The callback is optional; with none set, closing only saves the flag and destroys the
		// panel.
		if (myAC != null)
		{
			myAC();
		}
		Destroy(gameObject);
	}
	
}
