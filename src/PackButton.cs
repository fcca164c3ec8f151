/*
 * Labels the pack "PACK 01" for index 0 and toggles its locked or free visuals. It replaces the
 * click listener, so a reused button reports only its own index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PackButton : MonoBehaviour {
    public Text title;
    public GameObject[] locked;
    public GameObject[] free;
    public void setButton(int index, bool isFree, Action<int> clickAction)
    {
        title.text = "PACK " +(index+1).ToString("00");
        Utils.SetActive(locked, !isFree);
        Utils.SetActive(free, isFree);
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => clickAction(index));
    }
}
