/*
 * Buy button for one locked tower-grid cell. A click pays the opening cost from the player's or
 * the opponent's currency, then cashText shows a countdown, and when it runs out the grid buys the
 * cell and the button destroys itself. SetBuyBtnInfo must supply the cell and the grid first;
 * without a grid, clicks do nothing.
 */
using System;
using TowerDefense.Towers.Placement;
using TowerDefense.Towers.Projectiles;
using TeldeVio;
using Core.Utilities;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Random = UnityEngine.Random;

//塔位自动解锁
public class TowerGridOpen : MonoBehaviour 
{

    public TextMeshProUGUI cashText;
    public Image mImage;
    protected int gridX = 0;
    protected int gridY = 0;
    protected bool bWaitOpen = false;
    protected float waitOpenCDTime = 0f;
    protected TowerPlacementGrid towerGrid = null;

    void Start ()
    {
        bWaitOpen = false;
	}

    public void SetBuyBtnInfo(int x, int y, TowerPlacementGrid tpg)
    {
        gridX = x;
        gridY = y;
        towerGrid = tpg;
    }

    public void OnClick()
    {
        // Once the cell is paid for, further clicks are ignored, so it is charged only once.
        if (bWaitOpen)
            return;
        if (towerGrid != null)
        {
            // The opponent flag picks both the price and the wallet. The float cost is cast to int
            // for TryPurchase.
            float cost = TowerPlacementGrid.GRID_OPENCASH_SELF;
            bool oppo = towerGrid.opponent;
            if (oppo)
            {
                cost = TowerPlacementGrid.GRID_OPENCASH_OPPO;
                if (OpponentMgr.instance.currency.currentCurrency < cost)
                    return;
            }
            else
            {
                if (LevelManager.instance.currency.currentCurrency < cost)
                    return;
            }

            bool purchase = false;
            if (oppo)
            {
                purchase = OpponentMgr.instance.currency.TryPurchase((int)cost);
            }
            else
            {
                purchase = LevelManager.instance.currency.TryPurchase((int)cost);
            }

            if (purchase)
            {
                towerGrid.updateGridOpenCoin(gridX, gridY);
                if (mImage)
                    mImage.color = new Color( 1, 1, 1, 0);
                bWaitOpen = true;
                waitOpenCDTime = JsonDataCenter.GRIDOPEN_CDTIME;
                // Moves the text up by 20 units before it switches to showing the countdown.
                Vector3 pos = cashText.transform.position;
                pos.y += 20;
                cashText.transform.position = pos;
                SetWaitOpenTime();
            }
        }
    }

    public void Release()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    protected void SetWaitOpenTime()
    {
        // Rounds the remaining time up, so 2.3 s left shows "3s".
        string timeS = ((int)Math.Ceiling(waitOpenCDTime)).ToString() + "s";
        cashText.text = timeS;
    }

	// Update is called once per frame
	void Update () 
    {
	    if (bWaitOpen)
        {
            // At zero the grid opens the cell and this object is destroyed, which ends the
            // countdown.
            waitOpenCDTime -= Time.deltaTime;
            if (waitOpenCDTime <= 0)
            {
                towerGrid.BuyTowerGrid(gridX, gridY);
                Release();
            }
            else
                SetWaitOpenTime();
        }
	}
}
