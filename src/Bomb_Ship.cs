/*
 * A bullet that, from Start on, drops a bomb 10 units above itself every bombingRate seconds,
 * copies its flags onto it and sets it off at once; Hit only destroys the ship, which also ends
 * the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb_Ship : BaseBullet
{
    public Bomb bomb;

    public int flags;

    public float bombingRate = 1f;

    public override void Hit()
    {
        Destroy(this.gameObject);
    }

    private void Start()
    {
        StartCoroutine(DropBomb());
    }

    private IEnumerator DropBomb()
    {
        while (true)
        {
            yield return new WaitForSeconds(bombingRate);
            var b = Instantiate(bomb, this.transform.position + new Vector3(0f, 10, 0), Quaternion.identity);
            b.flags = flags;
            b.Hit();
        }
    }
}
