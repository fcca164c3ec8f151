using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's choices (pack, level, car) and progress. Progress is the persistentObject, read from
/// persistentDataPath on first use and written after each change that is kept.
/// </summary>
public class DataManager : CustomUnitySingleton<DataManager>
{
    public const int PACKS_COUNT = 3;
    public const int LEVELS_IN_PACK = 10;

    public int maxHealth = 100;
    public int currentPack;
    /// <summary>Index of the level in the current pack.</summary>
    public int currentLevel;
    public int currentCar;

    PersistentObject progress;

    public PersistentObject persistentObject
    {
        get
        {
            if (progress == null)
            {
                progress = File.Exists(savePath)
                    ? JsonUtility.FromJson<PersistentObject>(File.ReadAllText(savePath))
                    : new PersistentObject { boughtCars = new bool[LocalDataManager.Instance.localData.localItemsSettings.carSkinsPrices.Length] };
            }
            return progress;
        }
    }

    string savePath
    {
        get { return Path.Combine(Application.persistentDataPath, "progress.json"); }
    }

    void save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(savePath, JsonUtility.ToJson(persistentObject));
    }

    /// <summary>Index of a level of the current pack among all levels.</summary>
    public int getLevelNormal(int level)
    {
        return currentPack * LEVELS_IN_PACK + level;
    }

    public int currentLevelNormal
    {
        get { return getLevelNormal(currentLevel); }
    }

    public bool isLastLevel
    {
        get { return currentLevelNormal == PACKS_COUNT * LEVELS_IN_PACK - 1; }
    }

    /// <summary>Open: the very first level, a level whose previous one has stars, or one unlocked.</summary>
    public bool isLevelActive(int pack, int level)
    {
        int normal = pack * LEVELS_IN_PACK + level;
        return normal == 0 || persistentObject.starsLevels[normal - 1] > 0 || persistentObject.unlockedLevels[normal];
    }

    public bool isPackActive(int pack)
    {
        return isLevelActive(pack, 0);
    }

    /// <summary>Keeps the best stars of the current level.</summary>
    public void levelComplete(int stars)
    {
        persistentObject.starsLevels[currentLevelNormal] = Math.Max(stars, persistentObject.starsLevels[currentLevelNormal]);
        save();
    }

    public void unlockLevel(int pack, int level)
    {
        persistentObject.unlockedLevels[pack * LEVELS_IN_PACK + level] = true;
        save();
    }

    public void buyNewCar(int car)
    {
        persistentObject.boughtCars[car] = true;
        save();
    }

    /// <summary>The next level, the next pack's first after the last one of a pack.</summary>
    public void setNextLevel()
    {
        if (++currentLevel == LEVELS_IN_PACK)
        {
            currentLevel = 0;
            currentPack++;
        }
    }
}

[Serializable]
public class PersistentObject
{
    public int diamonds;
    public int[] starsLevels = new int[DataManager.PACKS_COUNT * DataManager.LEVELS_IN_PACK];
    public bool[] unlockedLevels = new bool[DataManager.PACKS_COUNT * DataManager.LEVELS_IN_PACK];
    /// <summary>One a car, sized by the car prices.</summary>
    public bool[] boughtCars;
}
