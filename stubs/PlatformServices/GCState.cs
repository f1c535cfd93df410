// Stand-in for the Game Center state component: only its presence is checked (it survives logout).
using UnityEngine;

public class GCState : MonoBehaviour
{
}
