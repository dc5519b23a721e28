/*
 * Fills the context's branches with monsters. For each branch it picks the end outer cell, then
 * gives the inner cells one inner monster type of the colour opposite to the outer monster. After
 * that it writes the start outer monster, every end outer monster and every inner monster onto the
 * board, and records the new start node in the context. The steps rely on their order: each
 * branch's end node is set before its inner nodes are read, and all nodes are prepared before
 * anything is written to the board.
 */
using System.Collections.Generic;
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.System.Strategy.Nodes;
using MonsterSandwichStageMaker.System.Strategy.InnerMonsters;
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.Utils;

namespace MonsterSandwichStageMaker.States {
    class PlaceMonsterState : State {
        Context context;
        BoardManager boardManager;
        EndOuterNodeChooser endOuterNodeChooser;
        InnerMonsterTypeChooser innerMonsterTypeChooser;

        List<Branch> branches;
        BoardPos startOuterMonsterPos;
        MonsterType outerMonsterType;

        Node startOuterMonsterNode;

        public PlaceMonsterState() { }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            this.context = context;
            this.endOuterNodeChooser = config.endOuterNodeChooser;
            this.boardManager = boardManager;
            this.branches = context.branches;
            this.startOuterMonsterPos = context.startOuterMonsterPos;
            this.outerMonsterType = context.outerMonsterType;
            this.innerMonsterTypeChooser = config.innerMonterTypeChooser;

            // Fixing happens on branch nodes only; nothing touches the board until
            // PutStartOuterMonster.
            FixEndOuterMonsterNode();
            FixInnerMonster();
            this.startOuterMonsterNode = PutStartOuterMonster();
            PutEndOuterMonster();
            PutInnerMonster();

            UpdateContext();
        }

        void UpdateContext() {
            this.context.startOuterMonsterNode = this.startOuterMonsterNode;
        }

        void FixEndOuterMonsterNode() {
            foreach (var branch in this.branches) {
                var node = endOuterNodeChooser.choose(branch.endOuterMonsterCandidateNodes);
                // Marks the chosen candidate node itself, before it is stored on the branch.
                node.type = NodeType.EndOuterMonster;
                branch.SetEndOuterNode(node);
            }
        }

        void FixInnerMonster() {
            foreach (var branch in this.branches) {
                var innerNodes = branch.GetInnerNodes();
                var outerMonsterColor = MonsterInfo.GetColor(this.outerMonsterType);
                var innerMonsterColor = MonsterInfo.GetOppositeColor(outerMonsterColor);
                // The type is drawn once per branch, so all inner monsters in one branch share a
                // type, while different branches may get different types.
                var innerMonsterType = innerMonsterTypeChooser.choose(innerMonsterColor);
                foreach (var node in innerNodes) {
                    var monster = new MonsterInfo(innerMonsterType);
                    node.monster = monster;
                    node.type = NodeType.InnerMonster;
                }
            }
        }

        Node PutStartOuterMonster() {
            var monster = new MonsterInfo(this.outerMonsterType);
            // A new node is built at the stored start position rather than reusing an existing
            // board node.
            var startOuterMonsterNode = Node.CreateNode(NodeType.StartOuterMonster, monster, this.startOuterMonsterPos);
            boardManager.PutNodeAt(startOuterMonsterNode, false);
            return startOuterMonsterNode;
        }

        void PutEndOuterMonster() {
            foreach (var branch in this.branches) {
                var oldNode = branch.GetEndOuterNode();
                var monster = new MonsterInfo(this.outerMonsterType);
                // Only the position of the branch's end node is reused; a fresh node with a new
                // outer monster of the same type is placed there.
                var firstEndOuterMonsterNode = Node.CreateNode(NodeType.EndOuterMonster, monster, oldNode.pos);
                Logger.GetInstance().WriteLine("    node = " + firstEndOuterMonsterNode.type + ", pos = " + firstEndOuterMonsterNode.pos);
                boardManager.PutNodeAt(firstEndOuterMonsterNode, false);
            }
        }

        void PutInnerMonster() {
            foreach (var branch in this.branches) {
                var innerNodes = branch.GetInnerNodes();
                foreach (var node in innerNodes) {
                    // Unlike the outer monsters, the branch's own inner nodes, already filled by
                    // FixInnerMonster, are put on the board directly.
                    boardManager.PutNodeAt(node, false);
                }
            }
        }

    }
}
