using UnityEngine;

/// <summary>
/// Hero attribute and training formulas. Attributes come from the XmlHero aptitudes (commander,
/// strength, intelligence, hit, miss, crit, counterattack) and the hero's quality, star, level and
/// cultivated points (HeroValue *_added); all results are whole numbers.
/// </summary>
public class SLGMath
{
    /// <summary>
    /// Attribute points: the aptitude raised 10% per quality step and per star, plus the cultivated
    /// points. For example, aptitude 100, quality 3, star 2, 15 cultivated: 100 * 15 / 10 + 15 = 165.
    /// </summary>
    public static int Total(int aptitude, int quality, int added, int star)
    {
        return aptitude * (10 + quality + star) / 10 + added;
    }

    /// <summary>
    /// Attack (force from strength, strategy from intelligence): twice the attribute points, plus a
    /// tenth of the aptitude for each level past 1. For example, 165 points, aptitude 100, level 11:
    /// 330 + 100 = 430.
    /// </summary>
    public static int Phy_att(int total, int aptitude, int level)
    {
        return total * 2 + aptitude * System.Math.Max(0, level - 1) / 10;
    }

    /// <summary>
    /// Defence: the mean of the attack attribute and the commander attribute points, plus a tenth
    /// of the commander points for each level past 1. For example, 165 and 135 at level 11:
    /// 150 + 135 = 285.
    /// </summary>
    public static int Phy_def(int total, int commanderTotal, int level)
    {
        return (total + commanderTotal) / 2 + commanderTotal * System.Math.Max(0, level - 1) / 10;
    }

    /// <summary>
    /// Soldiers (HP): ten per commander point, plus half a point's worth more for each level past 1.
    /// For example, 135 points at level 11: 1350 + 675 = 2025.
    /// </summary>
    public static int Hero_hp(int commanderTotal, int level)
    {
        return commanderTotal * 10 + commanderTotal * System.Math.Max(0, level - 1) / 2;
    }

    /// <summary>
    /// Hit, dodge, crit and counter rates: the hero's base rate, one more per quality step past the
    /// first and one more per star. For example, rate 5, quality 3, star 2: 5 + 2 + 2 = 9.
    /// </summary>
    public static int Hero_suxing(int rate, int quality, int star)
    {
        return rate + System.Math.Max(0, quality - 1) + star;
    }

    /// <summary>
    /// Percent of the camp's training exp that a training slot of this star level grants: 100 at
    /// one star and 25 more per star above it (125, 150, 175); a slot below one star counts as one.
    /// </summary>
    public static int StartPre(int level)
    {
        return 100 + 25 * (System.Math.Max(1, level) - 1);
    }

    /// <summary>
    /// Exp of one training run: the training value of the camp's level row (XmlBarracks.training)
    /// times the slot's percent. For example, training 40 at 150% gives 60. No camp row gives 0.
    /// </summary>
    public static int TranningExp(int campLevel, int pre)
    {
        XmlBarracks barracks = XmlModel.Get<XmlBarracks>(campLevel);
        int training = barracks != null ? barracks.training : 0;
        return training * pre / 100;
    }
}
