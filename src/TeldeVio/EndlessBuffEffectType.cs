/*
 * Lists fourteen effect kinds numbered 1 to 14 with no zero member, so
 * default(EndlessBuffEffectType) holds 0, which matches no named value.
 */
namespace TeldeVio
{
    public enum EndlessBuffEffectType
    {
        AttackAdd = 1,
        GoldAdd = 2,
        ObtainTower = 3,
        DecreaseTowerAttackCD = 4,
        CritProbabilityAdd = 5,
        CritDamageAdd = 6,
        CritBulletAdd = 7,
        SlowDown = 8,
        FireRateAdd = 9,
        SkillLevelUp = 10,
        DecreaseWoodChargeTime = 11,
        FrostProbabilityAdd = 12,
        FrostDamageAdd = 13,
        FrostTimeAdd = 14
    }
}
