/*
 * Declares three inspector fields and runs in edit mode, but has no methods, so nothing here reads
 * or changes them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LowercaseTEst : MonoBehaviour
{
    public string inString;
    public string outString;
    public bool check;
}
