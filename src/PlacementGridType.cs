/// <summary>
/// Implicit values 0 to 5; EGridStart is the default for an unset grid.
/// </summary>
public enum PlacementGridType {
    EGridStart,         // 出生
    EGridWaitBuy,       // 未购买
    EGridOpen,          // 已可放置
    EGridCombo,         // 已放塔
    EGridDestroyed,     // 被攻击销毁
    EGridEnd,           // 终点
}
