/*
 * Empty MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class RCCWheelCamera : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
