// Stand-in for the radar component, which GameLogic only turns on and off.
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
}
