/*
 * Empty marker component that PlayerArcade checks for on collision to apply explosion damage.
 */
using UnityEngine;

public class ExplosionSlime : MonoBehaviour
{
}
