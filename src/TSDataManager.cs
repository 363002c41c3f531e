/// <summary>
/// The New Titli scene's shared state: the clock's second, the selected coin, trash mode and the
/// round's result. A plain holder, not a component, so it needs no object in the scene.
/// </summary>
public class TSDataManager
{
    public static TSDataManager Instance { get; } = new TSDataManager();

    public int Timer;
    // 1 is the smallest coin.
    public int BetCursorValue = 1;
    // -1 while trash mode removes stakes.
    public int TrashMultiplier = 1;
    public bool AnimateWinner;
    public int GameResult;
    public float SphereAngle;
}
