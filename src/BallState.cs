/// <summary>Ready waits at the launch point; Battle is in play.</summary>
public enum BallState
{
    Ready,
    Battle
}
