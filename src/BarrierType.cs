// What a barrier does to the ball; blank is the finish ring.
public enum BarrierType
{
    blank,
    score,
    defeated,
    moveDefeated,
    highDefeated
}
