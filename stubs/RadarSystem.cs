// Stand-in for the radar component, which GameLogic only turns on and off; drawing it is a
// renderer's part.
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
}
