/*
 * Shows the end-of-run results: SetData reads the stored best score and rank from PlayerPrefs,
 * saves a new best, caches the UI parts and either opens an InputNamePanel for a nickname or posts
 * the score at once through FinalHttp. The first ranking reply arrives in GetHttpData, which fills
 * the three podium items and the scroller rows through RefreshHttpData and starts the DOTween
 * sequence. That sequence counts the score up, slides the ranking rows in through
 * PlayerItemDoTween, and ends in TextDoTweenFinish, which shows the record and rank-up marks and
 * unlocks the background button. As the scroller delegate, GetCellView asks for a longer list once
 * the second-to-last row is built. isFirstStart is true only for that first reply, so only then
 * are rows parked off screen and queued in playPSItem for the slide-in.
 */
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using DG.Tweening;
using TMPro;

public class FinalPanel : MonoBehaviour, IEnhancedScrollerDelegate
{
	private string endlessGameScene = "Endless2D";
	private string loadingScene = "LoadingScene";
	private string playerPrefs_HScore = "GemBattleHScore";
	private string playerPrefs_HRank = "GemBattleHRank";
	private string playerPrefs_NickName = "GemBattlePlayerNickName";
	private EnhancedScroller scroller;
	private SmallList<FinalPanelItemData> _data;
	public EnhancedScrollerCellView cellViewPrefab;
	private Button closeBtn;
	private Text waveText;
	private GameObject image_HScore;
	private Text scoreText;
	private GameObject image_NewRecord;
	private bool isNewH;
	/// <summary>
	/// Read from PlayerPrefs in SetData and replaced there when the new score beats it, so after
	/// SetData it is the best of both.
	/// </summary>
	private int hScore;//历史最高分
	private int tmpRank;//存储本地的排名
	/// <summary>
	/// Stays 0 unless a reply gives a different rank; negative when the rank got worse, and only a
	/// positive value is shown.
	/// </summary>
	private int tmpRankUp;//排名上升的多少 ,只计算上升的
	private CanvasGroup scrollerCanvasGroup;
	private CanvasGroup itemCanvasGroup;
	private ParticleSystem endPs;

	private string _waveInfo;
	private int _myScore;
	private FinalHttp finalHttp;
	private string playerNickName;


	/// <summary>
	/// Ranking size asked of the server; it starts at 100, grows by _limitUp per page and stops
	/// growing at 3000.
	/// </summary>
	private int _limit;
	private int _limitUp;


	private FinalPanelItem itemFirst;
	private FinalPanelItem itemSecond;
	private FinalPanelItem itemThird;

	private Text txt_Name;
	private Text txt_Wave;
	private TextMeshProUGUI txt_HScore;
	private TextMeshProUGUI txt_Index;
	private TextMeshProUGUI rankUpbj;

	private GameObject newPlayerImage;
	private GameObject httpCountDownPanel;
	private Text goonText;
	private bool isRotate;
	private float offect;
	private bool goonFade;
	private Transform tsLight;
	/// <summary>
	/// Last list handed to RefreshHttpData; null marks a failed or empty reply and makes
	/// TextDoTweenFinish show httpCountDownPanel.
	/// </summary>
	private List<HttpGetInfo> _allHttpGetInfoLis;
	/// <summary>
	/// Views to slide in, in order: the podium items first, then the scroller cells built on the
	/// first reply.
	/// </summary>
	private List<FinalPanelItem> playPSItem;

	private bool isFirstStart;//比过分数以后不再修改排名变化
	void Start()
	{
		closeBtn = transform.Find("BackGround").GetComponent<Button>();
		// Kills goonText's looping fade before leaving, then loads the loading scene with
		// Endless2D set as the next scene.
		closeBtn.onClick.AddListener(delegate () {
			goonText.DOKill();
			gameObject.SetActive(false);
			TeldeVio.GameConfig.NextSceneName = endlessGameScene;
			SceneManager.LoadScene(loadingScene);
		});
		// Stays locked until TextDoTweenFinish, so the results can't be skipped mid-animation.
		closeBtn.interactable = false;
	}

	public void SetData(string waveInfo, int myScore)
	{
		AudioSourceManager.Ins.StopBGAudio();
		_waveInfo = waveInfo;
		_myScore = myScore;
		isFirstStart = true;
		_data = new SmallList<FinalPanelItemData>();

		Debug.Log(string.Format("_myScore:{0}  _waveInfo:{1}", _myScore, _waveInfo));


		//读取历史分数
		hScore = PlayerPrefs.GetInt(playerPrefs_HScore);
		//读取历史本地排名
		tmpRank = PlayerPrefs.GetInt(playerPrefs_HRank);
		// Reset here so a rank change is counted only from this run's reply.
		tmpRankUp = 0;

		scrollerCanvasGroup = transform.Find("Scroller").GetComponent<CanvasGroup>();
		scrollerCanvasGroup.alpha = 0;
		itemCanvasGroup = transform.Find("ItemPanel").GetComponent<CanvasGroup>();
		itemCanvasGroup.alpha = 0;
		// A tie with the stored best does not count as a new record.
		if (myScore > hScore)
		{
			PlayerPrefs.SetInt(playerPrefs_HScore, myScore);
			hScore = myScore;
			isNewH = true;
		}
		txt_Name = transform.Find("Image_HScore/Text_Name").GetComponent<Text>();
		txt_Wave = transform.Find("Image_HScore/Text_Wave").GetComponent<Text>();
		txt_HScore = transform.Find("Image_HScore/Text_HScore").GetComponent<TextMeshProUGUI>();
		txt_Index = transform.Find("Image_HScore/Text_Index").GetComponent<TextMeshProUGUI>();
		transform.Find("Image_HScore/Text_HScore").GetComponent<TextMeshProUGUI>().text = hScore.ToString();
		image_HScore = transform.Find("Image_HScore").gameObject;
		image_HScore.SetActive(false);
		waveText = transform.Find("Text_Wave").GetComponent<Text>();
		scoreText = transform.Find("Text_Score").GetComponent<Text>();
		scoreText.text = "";
		waveText.text = "";
		waveText.gameObject.SetActive(false);
		image_NewRecord = transform.Find("Image_NewRecord").gameObject;
		image_NewRecord.SetActive(false);
		finalHttp = GetComponent<FinalHttp>();

		_limit = 100;
		_limitUp = 100;
		// GetHttpData is the handler for the first reply; paging later swaps in RefreshHttpData so
		// the intro animation plays once.
		finalHttp.Init(GetHttpData, _limit);



		itemFirst = transform.Find("ItemPanel/ItemMask/FinalPanelItemFirst").GetComponent<FinalPanelItem>();
		itemSecond = transform.Find("ItemPanel/ItemMask/FinalPanelItemSecond").GetComponent<FinalPanelItem>();
		itemThird = transform.Find("ItemPanel/ItemMask/FinalPanelItemThird").GetComponent<FinalPanelItem>();

		httpCountDownPanel = transform.Find("HttpCountDownPanel").gameObject;
		httpCountDownPanel.SetActive(false);
		rankUpbj = transform.Find("Image_HScore/RankUp").GetComponent<TextMeshProUGUI>();
		newPlayerImage = transform.Find("Image_HScore/NewPlayer").gameObject;
		rankUpbj.gameObject.SetActive(false);

		endPs = transform.Find("Effect_UI_JieSuanShengLi/03").GetComponent<ParticleSystem>();

		goonText = transform.Find("Image_HScore/GoOnText").GetComponent<Text>();


		playerNickName = PlayerPrefs.GetString(playerPrefs_NickName);
		// An empty stored nickname means no name yet: the score is only posted after
		// InputNamePanel returns a name through LoadName.
		if (playerNickName == "")
		{
			GameObject obj = UnityEngine.Resources.Load<GameObject>("UI/Final/InputNamePanel");
			obj = Instantiate(obj, transform);
			obj.GetComponent<InputNamePanel>().Init(LoadName);
		}
		else
		{
			newPlayerImage.SetActive(false);
			StartHttp();
		}


	}
	void LoadName(string nickName)
	{
		playerNickName = nickName;
		//保存名字
		PlayerPrefs.SetString(playerPrefs_NickName, playerNickName);
		// On Windows the nickname also becomes GameConfig.Imei, the value FinalPanelItem compares
		// usernames against to highlight the player's own row.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			TeldeVio.GameConfig.Imei = playerNickName;
			Debug.Log("这里是电脑版，直接设置Imei为昵称" + playerNickName);
		}

		StartHttp();
	}
	void StartHttp()
	{

		Debug.Log(string.Format("_myScore:{0}  _waveInfo:{1}", _myScore, _waveInfo));
		finalHttp.SendPost(playerNickName, _myScore, 1, _waveInfo);
	}


	//完成联网下载的数据
	private void GetHttpData(List<HttpGetInfo> allHttpGetInfoLis, int myrank, HttpGetInfo mydataHttpInfo)
	{
		// The scroller must be set before RefreshHttpData, which reads and restores its
		// ScrollPosition.
		scroller = transform.Find("Scroller").GetComponent<EnhancedScroller>();
		scroller.Delegate = this;
		playPSItem = new List<FinalPanelItem>();
		RefreshHttpData(allHttpGetInfoLis, myrank, mydataHttpInfo);
		// mydataHttpInfo is only read when a list came back; on a null list the intro still plays,
		// but with no rows.
		if (allHttpGetInfoLis != null)
		{
			txt_Name.text = mydataHttpInfo.nickname;
			txt_HScore.text = mydataHttpInfo.score.ToString();
			txt_Wave.text = mydataHttpInfo.waveInfo;
		}



		PlayDoTween();
		isFirstStart = false;
	}



	private void PlayDoTween()
	{
		AudioSourceManager.Ins.Play(AudioEnum.End);
		Sequence s = DOTween.Sequence();

		Image titleImg = transform.Find("Image_Tiele").GetComponent<Image>();
		s.Append(titleImg.transform.DOScale(Vector3.one, 0.2f));
		s.Join(titleImg.DOFade(1, 0.3f));

		Image boardImg = transform.Find("Image1").GetComponent<Image>();
		float boardTime = 0.3f;
		s.Append(boardImg.transform.DOScale(Vector3.one, boardTime).SetEase(Ease.InOutBack));
		s.Join(boardImg.DOFade(1, boardTime));
		s.Join(waveText.DOText(_waveInfo, 0.2f));

		Image battleImg = transform.Find("Image2").GetComponent<Image>();
		s.Append(battleImg.transform.DOScale(Vector3.one, boardTime).SetEase(Ease.InOutBack));
		s.Join(battleImg.DOFade(1, boardTime));

		Image scoreImg = transform.Find("Image3").GetComponent<Image>();
		s.Append(scoreImg.transform.DOScale(Vector3.one, boardTime).SetEase(Ease.InOutBack));
		s.Join(scoreImg.DOFade(1, boardTime));

		s.AppendCallback(delegate ()
		{
			Debug.Log("开始播放声音");
			AudioSourceManager.Ins.Play(AudioEnum.FinalScore);
		});
		// Starts together with the FinalScore sound and counts from 0 to _myScore over 1.4 s,
		// floored to whole numbers.
		s.Join(DOTween.To(v =>
		{
			double a = Math.Floor(v);
			scoreText.text = a + "";
		}, 0, _myScore, 1.4f));
		s.AppendCallback(StartLoadLargeData);


		tsLight = transform.Find("ImageLight");
		Image lightImage = tsLight.GetComponent<Image>();
		// Joined to the StartLoadLargeData callback, so the light appears while the rows slide in;
		// it starts turning once its fade ends.
		s.Join(lightImage.transform.DOScale(Vector3.one, 0.2f));
		s.Join(lightImage.DOFade(1, 0.2f).OnComplete(RotateLight));
		s.AppendCallback(TextDoTweenFinish);
	}
	void LateUpdate()
	{
		if (isRotate)
		{
			offect += Time.deltaTime;
			// Turns at 30 degrees per second of elapsed time.
			tsLight.localRotation = Quaternion.Euler(0, 0, offect * 30);
		}
	}

	protected void StartLoadLargeData()
	{
		StartCoroutine(PlayerItemDoTween());
	}
	private IEnumerator PlayerItemDoTween()
	{
		// Waits for the end of the frame before revealing the list and playing the slide-ins.
		yield return new WaitForEndOfFrame();
		if (_data.Count > 0)
		{
			scrollerCanvasGroup.alpha = 1;
			Debug.Log("开始展示排行榜");
		}

		// With no rows queued, the best-score block and the blinking text are never shown.
		if (playPSItem.Count > 0)
		{
			itemCanvasGroup.alpha = 1;
			float duration = 0.1f;

			// Rows slide one after another, each starting 0.1 s after the last, so ten rows take
			// about one second.
			for (int i = 0; i < playPSItem.Count; i++)
			{
				playPSItem[i].PlayDoTween(duration);
				yield return new WaitForSeconds(duration);
			}
			image_HScore.SetActive(true);
			goonFade = true;
			ShowGoOnText();
		}


	}
	void ShowGoOnText()
	{
		// Calls itself on completion, so the text keeps fading out to 0 and back to 1 and scaling
		// between 0.9 and 1.1 until killed.
		goonText.DOFade(goonFade ? 0 : 1, 0.8f).SetEase(Ease.InOutQuad).OnComplete(ShowGoOnText);
		goonText.transform.DOScale(goonFade ? 0.9f : 1.1f, 0.8f);
		goonFade = !goonFade;
	}
	protected void TextDoTweenFinish()
	{
		waveText.gameObject.SetActive(true);
		if (_allHttpGetInfoLis == null)
		{
			httpCountDownPanel.SetActive(true);
		}
		if (isNewH)
		{
			image_NewRecord.SetActive(true);
			if (tmpRankUp > 0)
			{
				Debug.Log("排名上升了:" + tmpRankUp);
				// The activeSelf check keeps a later call from restarting the counter.
				if (!rankUpbj.gameObject.activeSelf)
				{
					rankUpbj.gameObject.SetActive(true);
					DOTween.To(v =>
					{
						double a = Math.Floor(v);
						rankUpbj.text = a + "";
					}, 0, tmpRankUp, 0.5f);
				}
			}
			else
			{
				Debug.Log("排名下降了");
			}
		}
		if (endPs != null) endPs.Play();

		closeBtn.interactable = true;
	}
	protected void RotateLight()
	{
		Debug.Log("开始旋转");
		isRotate = true;
		offect = 0;
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row is a fixed 70 units tall.
		return 70;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		FinalPanelItem cellView = scroller.GetCellView(cellViewPrefab) as FinalPanelItem;
		cellView.SetData(_data[dataIndex]);

		//判断当前是否是倒数第二个数据，刷新新的数据
		if (dataIndex == _data.Count - 2)
		{
			Debug.Log(string.Format("是否可以刷新新列表了  _limit:{0}    _data.Count:{1}", _limit, _data.Count));
			if (_limit >= 3000)
			{
				Debug.Log("数据下载量最大3000");
			}
			else if (_limit > _data.Count + 3)
			{
				Debug.Log("当前服务器没有那么多数据");
			}
			else
			{
				_limit += _limitUp;
				Debug.Log("刷新新列表了,下载了  " + _limit + "  个数据:");
				finalHttp.Init(RefreshHttpData, _limit);
				// The score is posted again with the larger _limit, and the reply refreshes the
				// list without replaying the intro.
				StartHttp();
			}
		}

		return cellView;
	}

	/// <summary>
	/// 刷新联网数据
	/// </summary>
	private void RefreshHttpData(List<HttpGetInfo> allHttpGetInfoLis, int myrank, HttpGetInfo mydataHttpInfo)
	{
		_allHttpGetInfoLis = allHttpGetInfoLis;
		if (allHttpGetInfoLis == null)
		{
			return;
		}
		if (allHttpGetInfoLis.Count > 0)
		{
			if (tmpRank != myrank)
			{
				// Example: stored rank 12, new rank 5 gives a rise of 7. With no stored rank
				// GetInt returns 0, so any rank gives a negative value and no rise.
				tmpRankUp = tmpRank - myrank;
				tmpRank = myrank;
				PlayerPrefs.SetInt(playerPrefs_HRank, tmpRank);
			}
			if (myrank > 3000)
			{
				txt_Index.text = "3000+";
			}
			else
			{
				txt_Index.text = myrank + "";
			}

			FinalPanelItemData itemData;
			// The first three entries fill the fixed podium views with ranks 1 to 3; a shorter
			// list hides the unused ones and returns before the scroller is touched.
			if (allHttpGetInfoLis.Count >= 1)
			{
				itemData = new FinalPanelItemData();
				itemData.httpInfo = allHttpGetInfoLis[0];
				itemData.index = 1;
				itemFirst.gameObject.SetActive(true);
				itemFirst.SetData(itemData);
				if (isFirstStart)
				{
					itemFirst.SetPos();
					playPSItem.Add(itemFirst);
				}

			}
			else
			{
				itemFirst.gameObject.SetActive(false);
				itemSecond.gameObject.SetActive(false);
				itemThird.gameObject.SetActive(false);
				return;
			}
			if (allHttpGetInfoLis.Count >= 2)
			{
				itemData = new FinalPanelItemData();
				itemData.httpInfo = allHttpGetInfoLis[1];
				itemData.index = 2;
				itemSecond.gameObject.SetActive(true);
				itemSecond.SetData(itemData);
				if (isFirstStart)
				{
					itemSecond.SetPos();
					playPSItem.Add(itemSecond);
				}
			}
			else
			{
				itemSecond.gameObject.SetActive(false);
				itemThird.gameObject.SetActive(false);
				return;
			}
			if (allHttpGetInfoLis.Count > 2)
			{
				itemData = new FinalPanelItemData();
				itemData.httpInfo = allHttpGetInfoLis[2];
				itemData.index = 3;
				itemThird.gameObject.SetActive(true);
				itemThird.SetData(itemData);
				if (isFirstStart)
				{
					itemThird.SetPos();
					playPSItem.Add(itemThird);
				}
			}
			else
			{
				itemThird.gameObject.SetActive(false);
				return;
			}
			if (allHttpGetInfoLis.Count > 3)
			{
				_data.Clear();
				// Scroller rows start at the fourth entry; index j + 1 is the 1-based rank, so
				// entry 3 is shown as rank 4.
				for (int j = 3; j < allHttpGetInfoLis.Count; j++)
				{
					itemData = new FinalPanelItemData();
					itemData.httpInfo = allHttpGetInfoLis[j];
					itemData.index = j + 1;
					_data.Add(itemData);
				}
				// A page reply keeps the player's place in the list.
				float scrollPosition = scroller.ScrollPosition;
				scroller.ReloadData();
				scroller.ScrollPosition = scrollPosition;
				if (isFirstStart)
				{
					// Only cells already built by ReloadData are found here, so rows created later
					// by scrolling are not animated.
					FinalPanelItem[] list = transform.Find("Scroller/Container").GetComponentsInChildren<FinalPanelItem>();
					for (int i = 0; i < list.Length; i++)
					{
						playPSItem.Add(list[i]);
						list[i].SetPos();
					}
				}
			}
		}
	}
}
