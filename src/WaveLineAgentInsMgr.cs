using System.Collections.Generic;
using UnityEngine;
using TowerDefense.Agents;
using Core.Utilities;
using TowerDefense.Level;

public class WaveLineAgentInsMgr
{
    public int waveLineID{get;set;}

    protected List<Agent> agentInsList;
    protected Vector3 targetPosition;

    public WaveLineAgentInsMgr(int waveID){
        waveLineID = waveID;
        agentInsList = new List<Agent>();
    }
    public void addAgentIns(Agent ag){
        agentInsList.Add(ag);
    }
    public void delAgentIns(Agent ag){
        agentInsList.Remove(ag);
    }

    /// <summary>
    /// Counts only Normal agents; other agent types in the list are ignored.
    /// </summary>
    public int getAgentInsNum(){
        int num = 0;
        for(int i=0;i<agentInsList.Count;i++){
            if (agentInsList[i].AgentType == TeldeVio.SpawnAgentType.Normal){
                num++;
            }
        }
        return num;
    }

    public List<Agent> listAgent{
        get => agentInsList;
    }

    /// <summary>
    /// Returns the agent with the smallest z gap to the home base of lane waveLineID+1 in endless
    /// mode, else the one with the shortest path left; null when empty.
    /// </summary>
    public Agent GetMinDistanceAgent(){
        Agent nearest = null;
        // -1 marks that no distance has been recorded yet.
        float nearestDistance = -1f;
        List<Agent> curAgents = agentInsList;
        bool endless = Singleton<EndlessLevelManager>.instanceExists;
        Vector3 destination = endless ? Singleton<EndlessLevelManager>.instance.GetHomeBasePosition(waveLineID + 1) : Vector3.zero;
        for(int i=0;i<curAgents.Count;i++){
             float curDistance = endless ? Mathf.Abs(curAgents[i].transform.position.z - destination.z) : curAgents[i].distanceToDest;
             if (nearestDistance < 0 || curDistance < nearestDistance) {
                nearestDistance = curDistance;
                nearest = curAgents[i];
            }
        }
        return nearest;
    }
}
