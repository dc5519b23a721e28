/*
 * Stores the outer monster type drawn from the configured chooser into the context.
 */
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.System;

namespace MonsterSandwichStageMaker.States {
    class FixOuterMonsterTypeState : State {

        public FixOuterMonsterTypeState() { }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            context.outerMonsterType = config.outerMonterTypeChooser.choose();
        }
    }
}
