/*
 * Keeps the panels tagged with the current UI state active and hides all the others.
 */
using System;
using UnityEngine;

public class UIMgr : Singleton<UIMgr>
{
    public UIPanel[] panels;
    private int state;


    public void SetUIState(int state)
    {
        // Repeating the current state does nothing. Because state starts at 0, an initial
        // SetUIState(0) leaves the panels untouched.
        if (state != this.state)
        {
            this.state = state;
            for (int i = 0; i < panels.Length; i++)
            {
                if (panels[i].state == state)
                {
                    panels[i].panel.SetActive(true);
                }
                else
                {
                    panels[i].panel.SetActive(false);
                }
            }
        }
    }


    [Serializable]
    public class UIPanel
    {
        public int state;
        public GameObject panel;
    }

}
