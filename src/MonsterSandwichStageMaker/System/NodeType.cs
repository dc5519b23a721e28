/*
 * What a cell holds; the item names match GridItemType's, so Enum.Parse converts between them by
 * name.
 */
namespace MonsterSandwichStageMaker.System {
    enum NodeType {
        Empty,
        StartOuterMonster,
        EndOuterMonster,
        InnerMonster,
        Obstacle,
        ItemEgg,
        ItemHeart,
        ItemHint,
        ItemKey,
        ItemRewind
    }
}
