/*
 * Panel for unit activation, built on BaseUIPanel, with a nested holder of text fields for stats
 * and resource costs; Show and Hide pass straight to the base class.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActivateUIPanel : BaseUIPanel {
    public Transform characterRoot;
    public CharacterUILabel label;
    /// <summary>
    /// Plain nested class, not a component, with fields numbered 1 and 2 for level, hp, damage,
    /// attack rate, defence and range.
    /// </summary>
    public class ActivateLabels {
        public Text damage, attackRate, defence, attackDistance, hp;
        public Text activateState;
        public Text feature;
        public Text iron, oil, gold, rare;
        public Text level1, level2;
        public Text hp1, hp2, damage1, damage2;
        public Text attackRate1, attackRate2, defence1, defence2;
        public Text attackDistance1, attackDistance2;
    }
    public override void Show() {
        base.Show();
    }
    public override void Hide() {
        base.Hide();
    }
    public void ShowDes() {

    }
    void InitCharacterList() {
        for (int i = 0; i < GameController.core.gameResources.army.Count; i++) {
           
        }
    }
    void InitCharacterLabel() {
        
    }
    void CheckType(CharacterItem item) {
       
    }
}
