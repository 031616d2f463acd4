/*
 * Drives a button that unlocks one attack cell of the endless grid. SetBuyBtnInfo gives it the
 * cell, the grid and a price label. While it waits, currency changes grey the button whenever gold
 * falls below GRID_OPENCASH. A click pays that price and starts a countdown from GRIDOPEN_CDTIME,
 * shown in whole seconds. When the countdown reaches zero, the grid buys the cell, the
 * attack-tower count rises by one, and the button destroys itself. Start subscribes to currency
 * changes and OnDestroy unsubscribes, but only while the level manager still exists.
 */
using System;
using TowerDefense.Towers.Placement;
using TeldeVio;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//无尽模式攻击位解锁按钮
public class EndlessTowerGridOpen : MonoBehaviour
{
    public TextMeshProUGUI cashText;
    public Image mImage;
    protected int gridX = 0;
    protected int gridY = 0;
    protected bool bWaitOpen = false;
    protected float waitOpenCDTime = 0f;
    protected TowerPlacementGridEndless towerGrid = null;

    void Start()
    {
        EndlessLevelManager.instance.Currency.currencyChanged += CheckCurrencyEnough;
    }

    void OnDestroy()
    {
        if (EndlessLevelManager.instanceExists)
            EndlessLevelManager.instance.Currency.currencyChanged -= CheckCurrencyEnough;
    }

    /// <summary>
    /// Must be called before a click, since OnClick and Update use towerGrid and the cell
    /// coordinates.
    /// </summary>
    public void SetBuyBtnInfo(int x, int y, TowerPlacementGridEndless grid, string cash)
    {
        gridX = x;
        gridY = y;
        towerGrid = grid;
        cashText.SetText(cash);
    }

    //金币不足时按钮置灰
    public void CheckCurrencyEnough()
    {
        if (bWaitOpen || !mImage)
            return;
        // This only changes the colour; OnClick still checks the cost through TryPurchase.
        bool enough = EndlessLevelManager.instance.Currency.currentCurrency >= TowerPlacementGridEndless.GRID_OPENCASH;
        mImage.color = enough ? Color.white : Color.gray;
    }

    public void OnClick()
    {
        if (bWaitOpen)
            return;
        // If the purchase fails, nothing else changes and the button stays clickable.
        if (!EndlessLevelManager.instance.Currency.TryPurchase((int)TowerPlacementGridEndless.GRID_OPENCASH))
            return;

        // Set before the price update, which relabels every cell still waiting, this one included.
        bWaitOpen = true;
        waitOpenCDTime = JsonDataCenter.GRIDOPEN_CDTIME;
        // The image is made fully transparent while the countdown runs.
        towerGrid.updateGridOpenCoin(gridX, gridY);
        if (mImage)
            mImage.color = new Color(1, 1, 1, 0);
        SetWaitOpenTime();
    }

    public void Release()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    protected void SetWaitOpenTime()
    {
        // Rounds up, so 2.3 seconds left shows "3s" and 0.1 shows "1s"; "0s" never appears before
        // the cell opens.
        cashText.SetText(((int)Math.Ceiling(waitOpenCDTime)).ToString() + "s");
    }

    void Update()
    {
        if (bWaitOpen)
        {
            waitOpenCDTime -= Time.deltaTime;
            if (waitOpenCDTime <= 0)
            {
                // Runs once, on the first frame the countdown reaches zero; Release then destroys
                // the button's object.
                towerGrid.BuyTowerGrid(gridX, gridY);
                GameConfig.EndlessOpenAttackTowerCount++;
                Release();
            }
            else
                SetWaitOpenTime();
        }
    }
}
