/*
 * Lists four agent states numbered implicitly from zero, so Move is the default.
 */
namespace TeldeVio {
    public enum AgentActionState {
        Move,
        GetHit,
        Attack,
        Death,
    }
}
