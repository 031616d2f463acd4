/// <summary>
/// Lists twenty-four sound identifiers numbered implicitly from zero, BGM1 to OpenTowerPlace, so
/// inserting a member shifts every later number.
/// </summary>
public enum AudioEnum {
    BGM1,
    BGM2,
    UI,
    UIDisable,
    BuffAppear,
    ChooseBuff,
    End,
    BossDie,
    AttackTower,
    DragTower,
    PutTower,
    FireTAttack,
    WaterTAttack,
    WoodTAttack,
    LightningSkill,
    FireSkill,
    FinalScore,
    BossWaterSkill,
    WaterTowerSkill,
    WoodSkill,
    Upgrade,
    Gold,
    GuideOpenBox,
    OpenTowerPlace
}
