/*
 * Lets bullets damage any unit through OnHit; BaseUnit implements it.
 */
using UnityEngine;

public interface ITarget
{
    void OnHit(int damage);
    Transform GetTargetPosition();
}
