using System;
using UnityEngine;

/// <summary>
/// The game's settings as shipped in Resources/LocalData, read on first use.
/// </summary>
public class LocalDataManager : CustomUnitySingleton<LocalDataManager>
{
    LocalData data;

    public LocalData localData
    {
        get
        {
            if (data == null)
                data = JsonUtility.FromJson<LocalData>(Resources.Load<TextAsset>("LocalData").text);
            return data;
        }
    }
}

[Serializable]
public class LocalData
{
    /// <summary>Each update opens two more cars in the garage.</summary>
    public int gameUpdateLevel;
    public LocalItemsSettings localItemsSettings;
}

[Serializable]
public class LocalItemsSettings
{
    /// <summary>One a car, in the garage's order.</summary>
    public CarSkinPrice[] carSkinsPrices;
}

[Serializable]
public class CarSkinPrice
{
    public int priceDiamonds;
}
