/// <summary>
/// Lists four states plus MaxValue, which at 4 equals the count of the states before it.
/// </summary>
public enum AnimaState {
    Attack,
    Move,
    GetHit,
    Die,
    MaxValue
}
