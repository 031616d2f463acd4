/*
 * Switches an enemy's look between move, attack, hit and die through a state machine whose states
 * each receive the child "Mat" renderer and one material. SetSelf builds the machine with the
 * _Self or _Oppo materials, stores two callbacks and enters Move. AfterAttack and AfterDie forward
 * to those callbacks, and AfterGetHit returns to Move.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChangeMat : MonoBehaviour
{
    /// <summary>
    /// Each value is the state index passed to ChangeState (Move 0 to Die 3), and SetSelf adds the
    /// states in this same order; Length, 4, sizes the machine.
    /// </summary>
    enum State { Move, Attack, GetHit, Die, Length }

    public Material matAttack_Self;
    public Material matDie_Self;
    public Material matGetHit_Self;
    public Material matMove_Self;
    public Material matAttack_Oppo;
    public Material matDie_Oppo;
    public Material matGetHit_Oppo;
    public Material matMove_Oppo;
    bool isSelf;

    MeshRenderer m_renderer;

    void Awake()
    {
        // A missing Mat child throws here; a child without a MeshRenderer leaves m_renderer null,
        // which turns every Set method into a no-op.
        m_renderer = transform.Find("Mat").GetComponent<MeshRenderer>();
    }

    FsmManager fsmManager;

    UnityAction checkCallBack;
    UnityAction dieCallBack;

    /// <summary>
    /// 设置敌我状态机
    /// </summary>
    /// <param name="isSelf"></param>
    /// <param name="checkAC"></param>
    /// <param name="dieAC"></param>
    public void SetSelf( bool isSelf , UnityAction checkAC , UnityAction dieAC) {
        this.isSelf = isSelf;
             //初始化控制状态机
        fsmManager = new FsmManager((byte)State.Length);
        EnemyMove move = new EnemyMove(m_renderer, isSelf ? matMove_Self : matMove_Oppo);
        fsmManager.AddState(move);

        EnemyAttack attack = new EnemyAttack(m_renderer, isSelf ? matAttack_Self : matAttack_Oppo, AfterAttack);
        fsmManager.AddState(attack);

        EnemyGetHit gethit = new EnemyGetHit(m_renderer, isSelf ? matGetHit_Self : matGetHit_Oppo, AfterGetHit);
        fsmManager.AddState(gethit);

        EnemyDie die = new EnemyDie(m_renderer, isSelf ? matDie_Self : matDie_Oppo, AfterDie);
        fsmManager.AddState(die);

        this.checkCallBack = checkAC;
        this.dieCallBack = dieAC;
        SetMove();//默认move状态
    }

    void ChangeState(sbyte stateIndex)
    {
        fsmManager.ChangeState(stateIndex);
    }

    /// <summary>
    /// Runs every frame, so SetSelf must have built fsmManager before this component's first
    /// Update.
    /// </summary>
    void Update()
    {
        fsmManager.Update();
    }

    public void SetMove() //碰撞器碰到敌人的时候 或 被击打后 设置为移动状态(类似自动状态)
    {
        if (m_renderer != null)
        {
            ChangeState((sbyte)(State.Move));
        }
    }

    public void SetAttack()
    {
        if (m_renderer != null)
        {
            ChangeState((sbyte)(State.Attack));
        }
    }

    void AfterAttack()
    {
        checkCallBack.Invoke();
    }

    public void SetGetHit()
    {
        if (m_renderer != null)
        {
            ChangeState((sbyte)(State.GetHit));
        }
    }

    void AfterGetHit()
    {
        SetMove();//被攻击一次后恢复成前进状态
    }

    public void SetDie()
    {
        if (m_renderer != null)
        {
            ChangeState((sbyte)(State.Die));
        }
    }

    void AfterDie()
    {
        dieCallBack.Invoke();
    }
}
