using UnityEngine;

public class CharacterLabel : MonoBehaviour
{
	public BaseCharacter target;
    // Use this for initialization
    void Start()
    {

    }
}
