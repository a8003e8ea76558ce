/*
 * Enemy spawner that loops its order list: once currentOrder reaches the end, it restarts from the
 * first order. While a battle runs, it adds frame time and spawns once the timer reaches the
 * current order's time.
 */
using UnityEngine;
using System;

public class Event1EnemyCapo : EnemyCapo
{
	public override void Spawn()
	{
		if (!BattleManager.IsBattle)
		{
			return;
		}

		if (currentOrder >= orderList.Count)
		{
			Reset();
		}

		timer += Time.deltaTime;

		if (timer >= currentTime)
		{
			SpawnCharacter();
		}
	}

    private void Reset()
    {
		currentOrder = 0;
		timer = 0f;
		// orderList must not be empty here, since index 0 is read directly.
		currentTime = orderList[currentOrder].time;

    }

    


}
