/*
 * Lets the configured chooser decide crosshairs on the context's branches, then writes them to the
 * board. The chooser's return value is ignored. Only inner nodes whose hasCrosshair flag is set
 * after the call are copied to the board, so any crosshair it flags elsewhere is not placed.
 */
using System.Collections.Generic;
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.System.Strategy.Crosshairs;

namespace MonsterSandwichStageMaker.States {
    class PlaceCrosshairState : State {
        BoardManager boardManager;
        CrosshairChooser crosshairChooser;

        public PlaceCrosshairState() { }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            crosshairChooser = config.crosshairChooser;
            this.boardManager = boardManager;

            List<Branch> branches = context.branches;

            crosshairChooser.choose(branches);
            foreach (var branch in branches) {
                foreach (var node in branch.GetInnerNodes()) {
                    if (node.hasCrosshair) {
                        boardManager.SetCrosshair(node.pos);
                    }
                }
            }
        }
    }
}
