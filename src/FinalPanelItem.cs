/*
 * FinalPanelItemData pairs one server entry with its 1-based rank, and FinalPanelItem draws it,
 * both as the podium views and as recycled scroller cells. SetPos parks the background at x -796
 * so that PlayDoTween can slide it to 0.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class FinalPanelItemData
{
	public HttpGetInfo httpInfo;
	public int index;
}
public class FinalPanelItem : EnhancedScrollerCellView
{
	public Text playerNameTxt;
	public Text playerWaveTxt;
	public TextMeshProUGUI playerScoreTxt;
	public TextMeshProUGUI indexTxt;
	public Image backGround;
	public Sprite tmpBackGround;
	public Sprite otherBackGround;

	public Color tmpColor;
	public Color otherColor;

	private Vector3 offect;
	private RectTransform rt;
	void Awake()
	{
		offect = Vector3.zero;
		rt = transform.GetComponent<RectTransform>();
	}
	public void SetData(FinalPanelItemData data)
	{
		playerNameTxt.text = data.httpInfo.nickname;
		playerScoreTxt.text = data.httpInfo.score.ToString();
		playerWaveTxt.text = data.httpInfo.waveInfo;
		// For ranks 1 to 3 indexTxt is left unchanged.
		if (data.index > 3)
		{
			indexTxt.text = data.index.ToString();
		}
		// The player's own row, whose username equals GameConfig.Imei, gets the tmp sprite and
		// colour; every other row gets the other one. The checks only skip assignments that change
		// nothing.
		if (data.httpInfo.username.Equals(TeldeVio.GameConfig.Imei))
		{
			if (backGround.sprite != tmpBackGround)
			{
				backGround.sprite = tmpBackGround;
			}
			if (playerNameTxt.color != tmpColor)
			{
				playerNameTxt.color = tmpColor;
				playerScoreTxt.color = tmpColor;
				playerWaveTxt.color = tmpColor;
			}

		}
		else
		{
			if (backGround.sprite != otherBackGround)
			{
				backGround.sprite = otherBackGround;
			}
			if (playerNameTxt.color != otherColor)
			{
				playerNameTxt.color = otherColor;
				playerScoreTxt.color = otherColor;
				playerWaveTxt.color = otherColor;
			}
		}
		if (rt != null)
		{
			// Keeps x and y but writes z from offect, which stays zero, so the cell ends up at z
			// 0.
			offect.x = rt.anchoredPosition3D.x;
			offect.y = rt.anchoredPosition3D.y;
			rt.anchoredPosition3D = offect;
		}
	}
	public void SetPos()
	{
		backGround.rectTransform.anchoredPosition = new Vector2(-796, 0);
	}
	public void PlayDoTween(float duration)
	{
		backGround.rectTransform.DOAnchorPosX(0, duration);
	}
}
