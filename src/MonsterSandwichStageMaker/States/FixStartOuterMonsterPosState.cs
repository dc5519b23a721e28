/*
 * Picks a random empty cell for the starting outer monster and collects the straight-line branches
 * running out from it. It keeps drawing new positions until at least one branch is valid for
 * monster placement. A branch is built by walking one grid direction at a time, taking each cell
 * until the walk leaves the board or meets a blocking cell. The chosen position and its branches
 * go into the context for the branch-selection step. If the board has no empty cell left, it
 * throws instead.
 */
using System;
using System.Collections.Generic;
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.Utils;

namespace MonsterSandwichStageMaker.States {
    class FixStartOuterMonsterPosState : State {
        MonsterType outerMonsterType;
        BoardManager boardManager;
        BoardPos startOuterMonsterPos;
        List<Branch> candidateBranches;

        public FixStartOuterMonsterPosState() { }

        /// <summary>
        /// Throws when no empty cell is available, so a context without a start position is never
        /// passed on.
        /// </summary>
        public void Execute(Config config, Context context, BoardManager boardManager) {
            this.outerMonsterType = context.outerMonsterType;
            this.boardManager = boardManager;
            var success = FixPosition();
            if (success) {
                context.startOuterMonsterPos = startOuterMonsterPos;
                context.candidateBranches = candidateBranches;
            } else {
                throw new Exception("Failed to find a postion for the start outer monster.");
            }
        }

        bool FixPosition() {
            var outerMonster = new MonsterInfo(this.outerMonsterType);

            // Retries with a fresh random position as long as the last one gave zero valid
            // branches, so the loop ends only with at least one branch or with no empty cell.
            while (this.candidateBranches == null || this.candidateBranches.Count == 0) {
                this.startOuterMonsterPos = PlaceStartOuterMonster(outerMonster);
                if (this.startOuterMonsterPos == null) {
                    return false;
                }
                Logger.GetInstance().WriteLine("Start Outer Monster at " + this.startOuterMonsterPos);

                this.candidateBranches = GetCandidateBranches(this.startOuterMonsterPos, outerMonster);
                Logger.GetInstance().WriteLine("Candidate Branch count = " + this.candidateBranches.Count);
            }
            return true;
        }

        BoardPos PlaceStartOuterMonster(MonsterInfo outerMonster) {
            return boardManager.FindEmptyBoardPosByRandom();
        }

        /// <summary>
        /// Returns one branch per search vector from the monster, keeping only those the branch
        /// itself reports as valid after analysis.
        /// </summary>
        List<Branch> GetCandidateBranches(BoardPos pos, MonsterInfo startOuterMonster) {

            var branches = new List<Branch>();

            var vectors = startOuterMonster.GetGridSearchVectors();
            var invokeCount = vectors.GetLength(0);
            for (int i = 0; i < invokeCount; ++i) {
                // Each vector row holds the column delta in slot 0 and the row delta in slot 1,
                // the reverse of the argument order GetBranch takes.
                int columnDelta = vectors[i, 0];
                int rowDelta = vectors[i, 1];
                var branch = GetBranch(pos, rowDelta, columnDelta);
                branch.AnalyzeMonstersPlacement();
                if (branch.IsValidForMonstersPlacement()) {
                    branches.Add(branch);
                }
            }
            return branches;
        }

        /// <summary>
        /// Walks recursively from pos in one fixed direction and appends each passable cell, so the
        /// start cell itself is never included. For example, from (2,2) with row delta 0 and column
        /// delta 1 on a 5-column board with nothing in the way, it adds (2,3) and (2,4), then stops
        /// because (2,5) is off the board.
        /// </summary>
        Branch GetBranch(BoardPos pos, int rowDelta, int columnDelta, Branch branch = null) {
            if (branch == null) {
                branch = new Branch();
            }

            var nextPos = new BoardPos(pos.rowIdx + rowDelta, pos.columnIdx + columnDelta);
            if (!boardManager.IsInBoard(nextPos)) {
                return branch;
            }

            var next = boardManager.GetNodeAt(nextPos);
            // Crosshairs, fallen rocks, obstacles and item cells all end the walk before that
            // cell, and it is not added.
            if (next.hasCrosshair) {
                return branch;
            }

            if (next.hasFallenRock) {
                return branch;
            }

            if (next.type == NodeType.Obstacle || next.type == NodeType.ItemEgg || next.type == NodeType.ItemHeart || next.type == NodeType.ItemHint || next.type == NodeType.ItemKey || next.type == NodeType.ItemRewind) {
                return branch;
            }

            branch.Add(next);

            branch = GetBranch(nextPos, rowDelta, columnDelta, branch);
            return branch;
        }
    }
}
