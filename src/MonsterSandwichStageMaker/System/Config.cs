/*
 * Settings for one stage run, made fresh by StageMaker.Run and passed to every state: the board
 * size, the stage's items, and six chooser objects that pick types, branches, nodes, crosshairs
 * and hand moves.
 */
using MonsterSandwichStageMaker.System.Strategy.Branches;
using MonsterSandwichStageMaker.System.Strategy.Crosshairs;
using MonsterSandwichStageMaker.System.Strategy.InnerMonsters;
using MonsterSandwichStageMaker.System.Strategy.MoveToHands;
using MonsterSandwichStageMaker.System.Strategy.Nodes;
using MonsterSandwichStageMaker.System.Strategy.OuterMonsters;

namespace MonsterSandwichStageMaker.System {
    class Config {
        /// <summary>
        /// BoardManager's size comes from these two fields.
        /// </summary>
        public int row = 6;
        public int column = 5;
        /// <summary>
        /// Kept by reference; the constructor makes no copy.
        /// </summary>
        public GridItemType[] stageItems;

        public OuterMonsterTypeChooser outerMonterTypeChooser = new OuterMonsterTypeChooser();
        public BranchChooser branchChooser = new BranchChooser();
        public EndOuterNodeChooser endOuterNodeChooser = new EndOuterNodeChooser();
        public InnerMonsterTypeChooser innerMonterTypeChooser = new InnerMonsterTypeChooser();
        public CrosshairChooser crosshairChooser = new CrosshairChooser();
        public MoveToHandChooser moveToHandChooser = new MoveToHandChooser();

        public Config(GridItemType[] stageItems) {
            this.stageItems = stageItems;
        }
    }
}
