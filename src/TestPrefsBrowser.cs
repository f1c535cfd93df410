/*
 * Empty MonoBehaviour with no members; attaching it has no effect.
 */
using UnityEngine;

public class TestPrefsBrowser : MonoBehaviour
{
}
