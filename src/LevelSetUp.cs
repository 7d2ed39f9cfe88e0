/*
 * Setup entries for one scene, matched by Level_ID.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class LevelSetUp
{
    public string Level_ID;

    public List<LevelValues> Level_SetUp;
}
