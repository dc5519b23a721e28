/*
 * Picks one of the eight monster types, each equally likely, from the shared StageMaker generator.
 */
using System;
using MonsterSandwichStageMaker.Monsters;

namespace MonsterSandwichStageMaker.System.Strategy.OuterMonsters {
    class OuterMonsterTypeChooser {
        public MonsterType choose() {
            var types = Enum.GetValues<MonsterType>();
            return types[StageMaker.random.Next(types.Length)];
        }
    }
}
