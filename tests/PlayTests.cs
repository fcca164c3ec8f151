using UnityEngine;
using Xunit;

/// <summary>The game's jobs, played through the scene's buttons as the host program plays them.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void CrashContinueFacesTheNextSpot()
    {
        StartFirstLevel();
        Run("drive 0 100", "drive 100 100", "crash", "press ContinueFree");

        Transform car = PlayerCar.Instance.transform;
        Assert.Equal(new Vector3(100f, 0f, 100f), car.position);
        Assert.Equal(0f, car.eulerAngles.y);
    }
}
