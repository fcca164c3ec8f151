/*
 * Switches between the pack list and the level list. OnEnable shows the packs. clickPack stores
 * the chosen pack, tweens the packs out, and once that tween ends shows the levels and sets up
 * each LevelButton. clickLevel either stores the level and opens the garage, or for a locked level
 * offers a video ad that unlocks it and refreshes only that button.
 */
using UnityEngine;

/*! Класс менеджера выбора уровня. Класс управляет состояниями 
 *  таблиц выбора пакетов и уровней.
*/

public class LevelSelect : MonoBehaviour
{
	public GameObject packsObject;
	public GameObject levelsObject;

	/// <summary>
	/// The value is stored in DataManager, not in this component.
	/// </summary>
	int currentPack
	{
		get { return DataManager.Instance.currentPack; } 
		set  { DataManager.Instance.currentPack = value;} 
	}
	public UIDynamicTable packsTable;
	public UIDynamicTable levelsTable;
	void Start() {	}
	void OnEnable()
	{
		Utils.setVisible(packsObject);
		levelsObject.SetActive(false);
		for (int i = 0; i < packsTable.elementsList.Count; i++) {
			packsTable.elementsList [i].GetComponent<PackButton> ().setButton(i,DataManager.Instance.isPackActive(i),clickPack);
		}
	}

	public void clickPack(int index)
	{
		// A click on an inactive pack does nothing.
		if(DataManager.Instance.isPackActive(index))
		{
			currentPack = index;
			Utils.playTween(packsObject, false, 
                (a) => 
				{
					packsObject.SetActive(false);
					Utils.playTween(levelsObject, true, null, true, -1f);
					for (int i = 0; i < levelsTable.elementsList.Count; i++) 
					{
						// Star counts are read from starsLevels at getLevelNormal(i), not at i
						// directly.
						levelsTable.elementsList[i].GetComponent<LevelButton>().setButton(i, DataManager.Instance.isLevelActive(currentPack, i), 
                                                                                          DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(i)], clickLevel);
					}			
                }
                    
                , true, -1f);
		}
	}

	public void clickLevel(int index) 
    {
        // A locked level can be unlocked only through a video ad; if no video is available, the
        // click does nothing.
        if (DataManager.Instance.isLevelActive(currentPack, index))
        {
			DataManager.Instance.currentLevel = index;
			CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, null);

		} 
        else if(GlobalAdManager.Instance.hasVideo())
        {
			GlobalAdManager.Instance.showVideoAds(delegate
				{
					DataManager.Instance.unlockLevel(currentPack, index);
					levelsTable.elementsList[index].GetComponent<LevelButton>().updateButton(index, DataManager.Instance.isLevelActive(currentPack, index), 
                                                                                            DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(index)]);
				}, 
                "unlock_level");
		}
        
	}
	/// <summary>
	/// Reverse of clickPack: the levels tween out, then the packs tween in.
	/// </summary>
	public void backToPanels()
	{
        Utils.playTween(levelsObject, false,
            (a) =>
            {
                levelsObject.SetActive(false);
                Utils.playTween(packsObject, true, null, true, -1f);
            }

            , true, -1f);
	}
}
