using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Combat power of a hero in the line-up (GlobalModel.setAllPower sums it over the heroes).
/// </summary>
public class MathSLG
{
    /// <summary>
    /// attrs are the nine attribute slots of GlobalModel.GetAllDataTypeNum (0 force attack, 1 force
    /// defence, 2 strategy attack, 3 strategy defence, 4 soldiers, 5 hit, 6 dodge, 7 crit,
    /// 8 counter). Power = the hero's own attack (force for att_typeid 1, strategy otherwise)
    /// + mean of both defences + soldiers / 10 + 2 per rate point
    /// + 20 per skill quality step times skill level + 50 per talent + 100 per special talent
    /// + 80 per combination skill, all raised by the rune power fraction (0.1 adds 10%), rounded
    /// down. For example, attack 400, defences 300 and 200, 2000 soldiers, rates 20, skill 2 at
    /// level 3, one talent and nothing else: 400 + 250 + 200 + 40 + 120 + 50 = 1060.
    /// </summary>
    public static int Power(List<float> attrs, int attType, int skillQuality, int skillLevel, int talents, int specialTalents, int combinationSkills, float runeAdd)
    {
        float power = 0f;
        if (attrs != null && attrs.Count >= 9)
        {
            power += attType == 1 ? attrs[0] : attrs[2];
            power += (attrs[1] + attrs[3]) / 2f;
            power += attrs[4] / 10f;
            power += (attrs[5] + attrs[6] + attrs[7] + attrs[8]) * 2f;
        }
        power += skillQuality * skillLevel * 20f;
        power += talents * 50f + specialTalents * 100f + combinationSkills * 80f;
        return Mathf.FloorToInt(power * (1f + runeAdd));
    }
}
