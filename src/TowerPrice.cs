/*
 * Tracks the tower price for the player and the opponent. Both start at baseTowerPrice, and each
 * successful purchase advances that side's index and looks up the new price from JsonDataCenter.
 */
using UnityEngine;
using Core.Utilities;
using TeldeVio;

public class TowerPrice : Singleton<TowerPrice>
{
    public int baseTowerPrice = 10;
    protected int currentTP;
    protected int selfTpIdx;
    protected int opponentTP;
    protected int oppoTpIdx;

    public int addPriceTower;
    // Start is called before the first frame update
    void Start()
    {
        currentTP = baseTowerPrice;
        opponentTP = baseTowerPrice;
    }
    public int currentTowerPrice{
        get => currentTP;
    }
    public int opponentTowerPrice{
        get => opponentTP;
    }
    public void resetTowerPrice(){
        currentTP = baseTowerPrice;
        opponentTP = baseTowerPrice;
        selfTpIdx = 0;
        oppoTpIdx = 0;
    }
    public void onTowerBuySuccess(bool opponent=false){
        if(opponent){
             oppoTpIdx++;
            // Index 0 is never looked up, so after the first opponent buy the price is the cost at
            // index 1.
            opponentTP = JsonDataCenter.GetGemCostFromIdx(oppoTpIdx);
        }else{
             selfTpIdx++;
            // resetTowerPrice must run before a new round, or the indices keep climbing from the
            // last purchase.
            currentTP = JsonDataCenter.GetGemCostFromIdx(selfTpIdx);
        }
    }
   
}
