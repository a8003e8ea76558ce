/*
 * Switches between the soldier and machine panels, activating one and deactivating the other so
 * exactly one shows after either call.
 */
using UnityEngine;
public class UI_EquipmentPane : BaseUIPanel {
    [SerializeField]
    private Transform soliderPanel;
    [SerializeField]
    private Transform machinePanel;
    public void ShowSoliderPanel() {
        soliderPanel.gameObject.SetActive(true);
        machinePanel.gameObject.SetActive(false);
    }
    public void ShowMachinePanel() {
        soliderPanel.gameObject.SetActive(false);
        machinePanel.gameObject.SetActive(true);
    }
}
