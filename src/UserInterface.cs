using System;
using UnityEngine;

/// <summary>
/// Switches the screens, and on the current screen keeps a base panel and the one panel opened over
/// it (a store, a pause or a level select panel).
/// </summary>
public class UserInterface : CustomUnitySingleton<UserInterface>
{
    /// <summary>Indexed by ScreenName.</summary>
    public GameObject[] screens;
    public GameObject storePanel;
    public GameObject levelSelect;

    GameObject basePanel;
    GameObject openedPanel;

    /// <summary>Shows only that screen, then opens panel over it when one is given, then calls done.</summary>
    public void changeScreen(ScreenName screen, GameObject panel, Action done)
    {
        Utils.SetActive(screens, false);
        screens[(int)screen].SetActive(true);
        if (panel != null)
            goToPanel(panel);
        if (done != null)
            done();
    }

    public void setBasePanel(GameObject panel)
    {
        basePanel = panel;
        panel.SetActive(true);
    }

    /// <summary>Hides the base and the opened panel, shows panel (if any) as the base, then calls done.</summary>
    public void setNewBasePanel(GameObject panel, Action done)
    {
        if (basePanel != null)
            basePanel.SetActive(false);
        setPanelEnabled();
        basePanel = panel;
        if (panel != null)
            panel.SetActive(true);
        if (done != null)
            done();
    }

    /// <summary>Opens panel over the base, in place of the one opened before.</summary>
    public void goToPanel(GameObject panel)
    {
        setPanelEnabled();
        openedPanel = panel;
        panel.SetActive(true);
    }

    /// <summary>Closes the opened panel, back to the base.</summary>
    public void setPanelEnabled()
    {
        if (openedPanel != null)
            openedPanel.SetActive(false);
        openedPanel = null;
    }

    /// <summary>True for the opened panel, or for the base while none is opened.</summary>
    public bool isPanelActive(GameObject panel)
    {
        return panel == (openedPanel != null ? openedPanel : basePanel);
    }
}
