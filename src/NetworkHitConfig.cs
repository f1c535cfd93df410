/*
 * Holds tuning values for hit force, stun length and points as public constants on a component
 * with no other members.
 */
using UnityEngine;

public class NetworkHitConfig : MonoBehaviour
{
    public const float BASE_FORCE_MAGNITUDE = 7f;
    public const float MATH_POW = 0.575f;

    public const float STUN_DURATION_MULTIPLIER = 0.25f;
    public const float FINAL_FORCE_MULTIPLIER = 0.3f;

    public const float FORCE_TO_MASS_FACTOR_FOR_FULL_POINTS = 12f;
}
