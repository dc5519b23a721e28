namespace MonsterSandwichStageMaker.System {
    /// <summary>
    /// The cell codes of the stage file's types.
    /// </summary>
    enum GridItemType {
        Empty = 0,
        B1 = 1, B2 = 2, B3 = 3, B4 = 4,
        R1 = 5, R2 = 6, R3 = 7, R4 = 8,
        Obstacle = 9,
        ItemEgg = 10,
        ItemHeart = 11,
        ItemHint = 12,
        ItemKey = 13,
        ItemRewind = 14
    }
}
