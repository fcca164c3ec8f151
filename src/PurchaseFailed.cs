using UnityEngine;
public class PurchaseFailed : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
    public void clickCancel()
    {
        // Removes the dialog right away when the player cancels.
        DestroyImmediate(gameObject);
    }
}
