/*
 * The two colors that monster types are sorted into by MonsterInfo.GetColor.
 */
namespace MonsterSandwichStageMaker.Monsters {
    enum MonsterColor {
        Red, Blue
    }
}
