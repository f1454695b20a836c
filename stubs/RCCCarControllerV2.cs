// Stand-in for the car-physics plug-in's controller: the scripts only ask whether a car has one.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}
