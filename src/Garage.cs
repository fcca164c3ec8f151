/*
 * Car selection screen that shows one car from carsArray at a time; the selection lives in
 * DataManager.currentCar through carIndex. The left and right buttons step through the cars, and
 * mUpdate refreshes the buttons, the price label and the lock panel after each change. A car under
 * maxCars can be played if it is car 0, has been bought, or the platform is not mobile. Buying
 * spends diamonds and records the purchase through DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garage : CustomUnitySingleton<Garage> {

    public GameObject menuPanel;
    public GameObject garageObject;
    public GameObject buyButton;
    public Text buyLabel;
    public GameObject playButton;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject[] carsArray;
    public GameObject lockedCarPanel;
    GameObject currentCar;

	/// <summary>
	/// Listeners are added in Start, so repeated OnEnable calls do not add them twice.
	/// </summary>
	void Start()
    {
        playButton.GetComponent<Button>().onClick.AddListener(clickNext);
        buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
        leftButton.GetComponent<Button>().onClick.AddListener(clickLeft);
        rightButton.GetComponent<Button>().onClick.AddListener(clickRight);
    }
	void OnEnable()
    {
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(menuPanel);
        garageObject.SetActive(true);
        // Only the car at carIndex is left active.
        for (int i = 0; i < carsArray.Length; i++)
        {
            carsArray[i].SetActive(i == carIndex);
        }
        mUpdate();
	}
	void OnDisable()
    {
		if (garageObject != null) {
			garageObject.SetActive (false);
		}
	}
    void clickNext()
    {
        if(isCarFree)
        {
        	CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, null);
        }
    }

    void clickRight()
    {
        // The bounds checks stop stepping at either end instead of wrapping.
        if (carIndex < carsArray.Length - 1)
        {
            carsArray[carIndex].SetActive(false);
            carsArray[++carIndex].SetActive(true);
            mUpdate();
        }
    }
    void clickLeft()
    {
        if (carIndex > 0)
        {
            carsArray[carIndex].SetActive(false);
            carsArray[--carIndex].SetActive(true);
            mUpdate();
        }
    }
    /// <summary>
    /// Also writes carIndex back to DataManager. The price label is filled even when the buy button
    /// is hidden.
    /// </summary>
    void mUpdate()
    {
        DataManager.Instance.currentCar = carIndex;
        leftButton.SetActive(carIndex != 0);
        rightButton.SetActive(carIndex != carsArray.Length - 1);
        buyButton.SetActive(isCarBuyable);
        buyLabel.text = "Buy for " + carPrice;
        playButton.SetActive(isCarFree);
        lockedCarPanel.SetActive(carIndex >= maxCars);
    }
    /// <summary>
    /// Deducts carPrice and records the purchase; with too few diamonds it opens the store instead.
    /// </summary>
    void clickBuy()
    {
        if (DataManager.Instance.persistentObject.diamonds >= carPrice)
        {
            DataManager.Instance.persistentObject.diamonds -= carPrice;
            DataManager.Instance.buyNewCar(carIndex);
            mUpdate();
        }
        else
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
        }
    }

    bool isCarFree
    {
        get
        {
            // On non-mobile platforms every car under maxCars counts as free.
            return (carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex] || !GameManager.isMobilePlatform) && carIndex < maxCars;
        }
    }
    bool isCarBuyable
    {
        get
        {
            // True only on mobile, for a car other than 0 that has not been bought and is under
            // maxCars.
            return carIndex != 0 && !DataManager.Instance.persistentObject.boughtCars[carIndex] && GameManager.isMobilePlatform && carIndex < maxCars;
        }
    }
    int carIndex
    {
        get
        {
            return DataManager.Instance.currentCar;
        }
        set
        {
            DataManager.Instance.currentCar = value;
        }
    }
    int carPrice
	{
		get
		{
			return LocalDataManager.Instance.localData.localItemsSettings.carSkinsPrices[carIndex].priceDiamonds;
		}
	}
    /// <summary>
    /// Gives 12 cars plus 2 per gameUpdateLevel, clamped to the array length. With 20 cars, level 3
    /// gives 18; level 5 gives 22, which is clamped to 20.
    /// </summary>
    public int maxCars
    {
        get
        {
            return Mathf.Clamp(12 + 2 * LocalDataManager.Instance.localData.gameUpdateLevel, 0, carsArray.Length);
        }
    }
}
