/*
 * Contract for combat units that hold battle, element and extended stats as float arrays, each
 * with percent and fixed modifier arrays, plus a normal-expand value with its own percent and
 * fixed parts.
 */
using UnityEngine;

/**
 * 基础属性的接口
 */
public interface IPropertyObject
{
    float[] extendProperty { get; set; }
	
    float[] elementProperty { get; set; }
	
    float[] battleProperty { get; set; }
	
    float[] curBattle { get; set; }
	
    float[] percentBattle { get; set; }
	
    float[] fixedBattle { get; set; }
	
    float[] percentElement { get; set; }
	
    float[] fixedElement { get; set; }
	
    float[] percentExtend { get; set; }
	
    float[] fixedExtend { get; set; }
	
    float normalExpand { get; set; }
	
    float percentNormalExpand { get; set; }
	
    float fixedNormalExpand { get; set; }
	
    float getBattleProperty(int type);
	
    float getElementProperty(int type);
	
    float getExtendProperty(int type);
	
    void modifyBattleProperty(int propertyType, float val, bool critical);

    /// <summary>
    /// Takes the attacking unit as well as the damage, the critical flag and the attack type.
    /// </summary>
    void beHit(IPropertyObject ctrl, float hurt, bool critical, AttackType attackType);
}
