    /*
     * Attack is empty, so this unit chases and turns toward targets like the base unit but never
     * fires.
     */
    using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Roushan : BaseCharacterUnit
{
    public override void Start()
    {
        base.Start();
    }
    public override void Attack()
    {
    }
    IEnumerator AddHpCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            info.baseAttribute.hp += 5;
        }
    }
}
