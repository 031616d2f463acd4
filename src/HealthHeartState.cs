using Core.Utilities;
using System.Collections.Generic;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;

public class HealthHeartState : Singleton<HealthHeartState>
{
    public List<Image> selfHeartList;
    public List<Image> oppoHeartList;
    public Sprite heartBreakImg;

    protected bool[] selfHeartState;
    protected bool[] oppoHeartState;

    // Start is called before the first frame update
    void Start()
    {
        // Every heart starts intact. The state arrays follow the image lists one-to-one.
        selfHeartState = new bool[selfHeartList.Count];
        oppoHeartState = new bool[oppoHeartList.Count];
        for (int i = 0; i < selfHeartList.Count; i++)
        {
            selfHeartState[i] = true;
        }
        for (int i = 0; i < oppoHeartList.Count; i++)
        {
            oppoHeartState[i] = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void killHeart(bool opponent)
    {
        if (opponent)
        {
            // Breaks the first heart still intact, so hearts are lost from index 0 upward. With no
            // hearts left that side loses (below).
            for (int i = 0; i < oppoHeartState.Length; i++)
            {
                if (oppoHeartState[i])
                {
                    // Uses the broken-heart sprite when one is assigned. Otherwise the heart image
                    // is hidden.
                    if (heartBreakImg)
                    {
                        oppoHeartList[i].sprite = heartBreakImg;
                    }
                    else
                    {
                        oppoHeartList[i].gameObject.SetActive(false);
                    }
                    oppoHeartState[i] = false;

                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < selfHeartState.Length; i++)
            {
                if (selfHeartState[i])
                {
                    if (heartBreakImg)
                    {
                        selfHeartList[i].sprite = heartBreakImg;
                    }
                    else
                    {
                        selfHeartList[i].gameObject.SetActive(false);
                    }

                    selfHeartState[i] = false;

                    break;
                }
            }
        }

        // The side with no heart left loses, which ends the game.
        if (System.Array.IndexOf(opponent ? oppoHeartState : selfHeartState, true) < 0)
        {
            GameUI.instance.GameOver();
        }
    }


}
