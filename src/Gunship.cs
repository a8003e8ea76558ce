/*
 * Adds no members and behaves exactly as BaseCharacterUnit.
 */
using UnityEngine;

public class Gunship : BaseCharacterUnit
{
    
}
