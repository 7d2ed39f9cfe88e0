/*
 * Plain record of a model's unlock rule, unlock flag, four model effect values and two replenish
 * values.
 */
using UnityEngine;


//设置玩家解锁属性

public class PlayerAttributeDataStruct
{
    public string PlayerModelID;

    public int PlayerUnlockModelType;

    public int PlayerUnlockCount;

    public int IsUnlock ;

    //模型属性
    public int[] playerModelEffects = new int[4];

    public int[] Replenish = new int[2];
}
