/// <summary>
/// Holds static tutorial text. showWordsUBB supplies the color-tagged rich-text fragments that
/// CharForeach.SetText inserts for its placeholder characters, for example '$' for the first entry.
/// </summary>
public class GuideConfig
{
    public static string[] showWords =
    {
        "训练师，终于等到你了，欢迎来到精灵世界。",
        "对面那个怪物在精灵世界为非作歹，快来帮我抵挡他的进攻吧。", //对话
        "点击按钮购买宝石",
        "再购买一个",
        "但是现在只能召唤出我来。",
        "你可以通过合成来提升我的能力。快去试试吧。",
        "拖动宝石到防守区攻击怪物",
        "我的攻击会造成$，并且当我<后，我会短时间内%哦！",
        "再坚持一下，其他小伙伴应该就要到达战场了！",
        "继续购买，看能抽到什么精灵",
        "面对血厚的怪物，使用玉米精灵对付它",
        "拖动可随时交换精灵位置！",
        "不好不好，敌人太多了",
        "还好我留了一手，送你能量值，释放技能化解危机吧。",
        "技能宝石是消耗能量值的，可以造成&或者*效果。",
        "接下来我们一起努力对抗怪物吧，加油训练师！"//对话
    };

    public static string[] showWordsUBB =
    {
        "<color=#12B0EA>慢速肉盾</color>",
        "<color=#12B0EA>大量</color>",
        "<color=#12B0EA>群攻炸弹</color>",
        "<color=#12B0EA>特定的精灵</color>"
    };
}
