/*
 * Listens for the dscore onReceiveDamage event and pops up a red floating number over the damaged
 * character, for hits above 5; Start registers and OnDestroy deregisters.
 */
using UnityEngine;

public class BattleHUDText : MonoBehaviour
{
    bl_HUDText hudtext;

    // Use this for initialization
    void Start()
    {
        hudtext = GetComponent<bl_HUDText>();
        dscore.EventModule.registerOut("onReceiveDamage", this, "onReceiveDamage");
    }

    public void onReceiveDamage(BaseCharacter character, float damage)
    {
        if (damage > 5f && character.transform)
        {
            // Int Random.Range excludes 9, so the guidance value is 1 to 8; f0 rounds the damage,
            // so 12.6 shows as - 13.
            var guidance = (bl_Guidance)Random.Range(1, 9);
            hudtext.NewText("- " + damage.ToString("f0"), character.transform, Color.red, 42, guidance);
        }
    }

    private void OnDestroy()
    {
        dscore.EventModule.deregisterOut(this);
    }
}
