/*
 * Asset-menu settings object holding one bow power value, limited to 20–100 in the Inspector.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "GameConfig", menuName = "LansaLix/GameConfig", order = 1)]
public class GameConfig : ScriptableObject
{
    [Range(20f, 100f)]
    public float XBowPower = 10f;
}
