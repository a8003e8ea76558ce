/*
 * Adds no members of its own; all behaviour comes from TankAgent.
 */
using UnityEngine;
using UnityEngine.AI;
public class Minelayer : TankAgent
{
    
}
