// Stand-in for the FractureReplace destruction component: only its presence is checked; nothing breaks.
using UnityEngine;

public class FractureReplace : MonoBehaviour
{
}
