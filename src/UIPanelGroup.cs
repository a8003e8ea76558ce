/*
 * Shows one panel at a time from a list looked up by panelID and remembers the last shown id in
 * last. A deffault of -1 shows nothing at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelGroup : MonoBehaviour
{
    public int deffault;
    public int last = -1;
    public List<BaseUIPanel> panels = new List<BaseUIPanel>();

    private void Start()
    {
        if (deffault!=-1) {
            ShowPanel(deffault);
        }
    }

    public void ShowPanel(int id)
    {
        // If another panel is open, it is hidden before the new one shows. If no panel has been
        // shown yet, the requested panel is toggled rather than shown.
        if (last != -1 && last != id)
        {
            GetPanel(last).Hide();
            GetPanel(id).Show();
            last = id;
        }
        else if (last == id)
        {
            GetPanel(id).Show();
        }
        else {
            GetPanel(id).ShowOrHide();
            last = id;
        }
        
    }

    protected BaseUIPanel GetPanel(int id)
    {
        foreach (BaseUIPanel panel in panels)
        {
            if (panel.panelID == id)
            {
                return panel;
            }
        }

        return null;
    }



}
