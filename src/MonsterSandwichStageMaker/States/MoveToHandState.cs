/*
 * Moves the chosen monsters from the board into the player's hand. The start outer monster goes
 * first, then the inner monsters, then the outer monsters, and finally the hint cell is set. Each
 * step asks the configured chooser, which reads the shared context. Inner and outer moves also add
 * to the context's per-type and outer hand counts, which the chooser may see on later steps.
 */
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.System.Strategy.MoveToHands;
using MonsterSandwichStageMaker.Monsters;

namespace MonsterSandwichStageMaker.States {
    class MoveToHandState : State {
        Context context;
        BoardManager boardManager;

        MoveToHandChooser moveToHandChooser;

        public MoveToHandState() { }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            this.context = context;
            this.boardManager = boardManager;

            moveToHandChooser = config.moveToHandChooser;

            MoveStartOuterMonster();
            MoveInnerMonsters();
            MoveOuterMonsters();
            SetHint();
        }

        void MoveStartOuterMonster() {
            var node = moveToHandChooser.ChooseStartOuterMonster(context);
            boardManager.MoveToHand(node);
        }

        void MoveInnerMonsters() {
            var nodes = moveToHandChooser.ChooseInnerMonster(context);
            foreach (var node in nodes) {
                // The count is raised before the node is moved, once per node, so several inner
                // monsters of one type add up.
                context.innerMonsterTypeToHandCount[node.monster.type] += 1;
                boardManager.MoveToHand(node);
            }
        }

        void MoveOuterMonsters() {
            var nodes = moveToHandChooser.ChooseOuterMonster(context);
            foreach (var node in nodes) {
                context.outerMonsterTypeToHandCount += 1;
                boardManager.MoveToHand(node);
            }
        }

        void SetHint() {
            var node = moveToHandChooser.GetHintNode(context);
            boardManager.SetHintNode(node);
        }
    }
}
