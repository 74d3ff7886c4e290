/*
 * Row data for a hero skill slot: unlock state, damage and capacity with their added amounts, the
 * current quantity and recharge timing, and separate info and recharge callbacks.
 */
using UnityEngine;

public class ItemHeroSkillSlotData : ItemDataBase
{
    public int skillType;
    public string icon;
    public string skillName;
    public bool bUnLock;
    public string requireInfo;
    public float damage;
    public float damageAdd;
    public float maxQuantity;
    public float maxQuantityAdd;
    public int quantity;
    public int rechargeTime;
    public int rechargeTotalTime;
    public long rechargeLeftTotalTime;
    public ItemButton.OnButtonIdxPressedDelegate delInfo;
    public ItemButton.OnButtonIdxPressedDelegate delRecharge;
}
