/*
 * Eight monster types, named like GridItemType's codes 1 to 8.
 */
namespace MonsterSandwichStageMaker.Monsters {
    enum MonsterType {
        B1, B2, B3, B4, R1, R2, R3, R4
    }
}
