/// <summary>
/// Holds a fixed number of states in the order they were added and runs one at a time. ChangeState
/// calls OnLeave on the current state, then OnEnter on the chosen one, and Update forwards each
/// frame only to the active state.
/// </summary>
public class FsmManager
{
    private FsmBase[] allState;

    /// <summary>
    /// Index of the last filled slot, where -1 means no state has been added. AddState calls beyond
    /// capacity are ignored without notice.
    /// </summary>
    private sbyte stateIndex;
    private sbyte curIndex;

    public FsmManager(byte stateCount)
    {
        allState = new FsmBase[stateCount];
        stateIndex = -1;
        curIndex = -1;
    }

    public void AddState(FsmBase state)
    {
        if (stateIndex < allState.Length - 1)
        {
            stateIndex++;
            allState[stateIndex] = state;
        }

    }

    public void ChangeState(sbyte stateNuber)
    {
        // Wraps the number into the array's range: with 4 slots, state 5 becomes 1.
        stateNuber = (sbyte)(stateNuber % allState.Length);

        // Before the first change there is nothing to leave. Changing to the current state still
        // calls OnLeave, then OnEnter.
        if (curIndex != -1)
        {
            allState[curIndex].OnLeave();
        }

        curIndex = stateNuber;
        allState[curIndex].OnEnter();
    }

    public void Update()
    {
        if (curIndex != -1)
        {
            allState[curIndex].Update();
        }
    }
}
