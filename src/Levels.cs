/*
 * Maps a level index to the scene name it loads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Levels
{
    public int Level_Index;

    public string Level_Name;
}
