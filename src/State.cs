/// <summary>
/// Monster states: standing still after the game ends, running at the hero, fighting in range
/// and dashing.
/// </summary>
public enum State { IDLE, RUN, FIGHT, FLASH }
