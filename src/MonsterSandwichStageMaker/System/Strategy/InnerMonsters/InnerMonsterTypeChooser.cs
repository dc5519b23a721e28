/*
 * Picks an inner monster type at random, each type of the given color equally likely, from the
 * shared StageMaker generator.
 */
using System;
using System.Linq;
using MonsterSandwichStageMaker.Monsters;

namespace MonsterSandwichStageMaker.System.Strategy.InnerMonsters {
    class InnerMonsterTypeChooser {
        public MonsterType choose(MonsterColor color) {
            var types = Enum.GetValues<MonsterType>().Where(x => MonsterInfo.GetColor(x) == color).ToArray();
            return types[StageMaker.random.Next(types.Length)];
        }
    }
}
