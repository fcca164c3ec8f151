/// <summary>
/// Holds the pedal: the car drives while engineOn is set.
/// </summary>
public class GameController : CustomUnitySingleton<GameController>
{
    public bool engineOn;

    public void initialize()
    {
        engineOn = false;
    }
}
