/*
 * Shows one icon per live agent, capped at the number of icons, for the side chosen by opponent.
 * Each frame it toggles only the icons between the previous count and the current one.
 */
using System.Collections.Generic;
using Core.Utilities;
using TMPro;
using TowerDefense.Agents;
using UnityEngine;
using UnityEngine.UI;

public class agentNumUI : MonoBehaviour {

    public bool opponent = false;
    public List<Image> listAgentImg;
    protected int maxAgentImg;
    protected List<Agent> agentList = null;
    protected int lastAgNum = 0;

	void Start ()
    {
        maxAgentImg = listAgentImg.Count;
        for (int i = 0; i < maxAgentImg; i ++)
        {
            listAgentImg[i].enabled = false;
        }
	}

	void Update ()
	{
        // The agent list is looked up once, on the first Update, and reused after that.
        if (agentList == null)
        {
            if (opponent)
                agentList = AgentInsManager.instance.oppoAgentList;
            else
                agentList = AgentInsManager.instance.agentList;
        }

        int curAgNum = agentList.Count;
        if (curAgNum > maxAgentImg)
            curAgNum = maxAgentImg;

        if (curAgNum == lastAgNum)
        {
            return;
        }

        // For example, going from 2 to 5 agents enables icons 2, 3 and 4, and dropping back to 3
        // disables icons 3 and 4.
        if (curAgNum > lastAgNum)
        {
            //打开
            for (int i = lastAgNum; i < curAgNum; i++)
            {
                listAgentImg[i].enabled = true;
            }
        }
        else
        {
            //关闭
            for (int i = curAgNum; i < lastAgNum; i++)
            {
                listAgentImg[i].enabled = false;
            }
        }

        lastAgNum = curAgNum;
	}
}
