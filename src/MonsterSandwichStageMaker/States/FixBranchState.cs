/*
 * Copies the branches the configured chooser picks from the context's candidate branches back into
 * the context as the working branches that later placement steps read.
 */
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.System.Strategy.Branches;

namespace MonsterSandwichStageMaker.States {
    class FixBranchState : State {
        BoardManager boardManager;
        BranchChooser branchChooser;

        public FixBranchState() { }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            branchChooser = config.branchChooser;
            this.boardManager = boardManager;

            var branches = context.candidateBranches;

            context.branches = branchChooser.choose(branches);
        }
    }
}
