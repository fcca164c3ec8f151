/*
 * Builds single components by hand on new objects instead of reaching them through the scene's
 * screens; each test sets only the fields the component reads, runs a frame or calls one method,
 * then checks the objects it changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Parts that stand on their own: the car picker, a store item and two dialogs.</summary>
public class PartTests : GameTest
{
    [Fact]
    public void TheCarPickerCyclesCarsAndGoesToTheCity()
    {
        GameObject[] cars = { new GameObject("PickedA"), new GameObject("PickedB") };
        new GameObject("Picker").AddComponent<NextCar>().cars = cars;
        Player.Frame(0.1f);
        Assert.False(cars[1].activeSelf);

        // Setting GUI.clicked to a caption stands for pressing that button; each press makes the
        // other of the two cars the active one, so a second press returns to the first.
        GUI.clicked = "ChangeCar";
        Player.Frame(0.1f);
        Assert.True(cars[1].activeSelf);
        Assert.False(cars[0].activeSelf);
        GUI.clicked = "ChangeCar";
        Player.Frame(0.1f);
        Assert.True(cars[0].activeSelf);

        GUI.clicked = "Go to City";
        Player.Frame(0.1f);
        Assert.Equal("MafiaCity", Player.sceneName);
    }

    [Fact]
    public void AStoreItemSetsItsPriceAndIconAndKeepsAnEmptyText()
    {
        GameObject item = new GameObject("Item");
        ItemButtonStore button = item.AddComponent<ItemButtonStore>();
        button.currencyLabel = new GameObject("Currency").AddComponent<Text>();
        button.currencyLabel.text = "Gems";
        button.localPriceLabel = new GameObject("Price").AddComponent<Text>();
        item.AddComponent<Image>();
        button.icon = item.AddComponent<ImageArray>();
        button.icon.sprites = new[] { new Sprite(), new Sprite() };

        // An empty currency string leaves the label's existing text, the price is shown as given,
        // and index 1 picks the second sprite from the icon's array.
        button.setButton("", "0.99", 1);
        Assert.Equal("Gems", button.currencyLabel.text);
        Assert.Equal("0.99", button.localPriceLabel.text);
        Assert.Same(button.icon.sprites[1], item.GetComponent<Image>().sprite);
    }

    [Fact]
    public void CancelRemovesThePurchaseFailedDialog()
    {
        new GameObject("PurchaseFailed").AddComponent<PurchaseFailed>().clickCancel();

        Assert.False(Shown("PurchaseFailed"));
    }

    [Fact]
    public void TheParkingBarHidesItsCountdown()
    {
        GameObject countDown = new GameObject("CountDown");
        new GameObject("ParkingBar").AddComponent<ParkingBar>().countDownObject = countDown;
        Player.Frame(0.1f);

        Assert.False(countDown.activeSelf);
    }
}
