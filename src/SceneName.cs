/// <summary>
/// Names the three scenes: Start, Main and Game.
/// </summary>
public enum SceneName
{
    Start,
    Main,
    Game
} 
