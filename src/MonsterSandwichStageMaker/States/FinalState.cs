/*
 * Finishes a board in two ordered steps. First, each monster type that appeared exactly once gets
 * one more of its type placed next to a randomly chosen monster of the opposite color. Then each
 * configured stage item is put on a random empty cell. Monsters go first, so items cannot take the
 * cells the extra monsters need. Both steps use the shared StageMaker.random and give up silently
 * when no empty cell is found.
 */
using System.Collections.Generic;
using System.Linq;
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.System;
using MonsterSandwichStageMaker.Utils;

namespace MonsterSandwichStageMaker.States {
    class FinalState : State {
        private BoardManager boardManager;

        public FinalState() {
        }

        public void Execute(Config config, Context context, BoardManager boardManager) {
            this.boardManager = boardManager;


            AddAppearedOnlyOnceMonster();

            if (config.stageItems != null) {
                foreach (GridItemType item in config.stageItems) {
                    PlaceStageItem(item);
                }
            }
        }

        private void AddAppearedOnlyOnceMonster() {
            // The keys are copied to an array so the loop does not enumerate the dictionary itself
            // while nodes are put on the board.
            MonsterType[] monsterTypes = boardManager.appearedCount.Keys.ToArray();

            foreach (MonsterType monster in monsterTypes) {
                if (boardManager.appearedCount[monster] == 1) {
                    Logger.GetInstance().WriteLine("Appeared once " + monster);
                    // find all opposite monster
                    MonsterColor myColor = MonsterInfo.GetColor(monster);
                    MonsterColor oppositeColor = MonsterInfo.GetOppositeColor(myColor);
                    List<Node> oneSizeMonsters = boardManager.GetNodesByColorMonster(oppositeColor);
                    // Sorting by a fresh random key shuffles the candidate nodes, so the neighbor
                    // chosen differs between runs.
                    Node[] teleportableNodes = oneSizeMonsters.OrderBy(x => StageMaker.random.Next()).ToArray();

                    foreach (Node node in teleportableNodes) {
                        BoardPos pos = FindEmptyPos(monster, node.pos);
                        if (pos != null) {
                            Logger.GetInstance().WriteLine("  " + pos.ToString());
                            Node newNode = Node.CreateNode(NodeType.InnerMonster, new MonsterInfo(monster), pos);
                            boardManager.PutNodeAt(newNode, true);
                            Logger.GetInstance().WriteLine("Add Last " + newNode.monster.type + " @ " + newNode.pos);
                            // Stop after the first placement; if no candidate has a free neighbor,
                            // nothing is added for this type.
                            break;
                        }
                    }
                }
            }
        }

        private BoardPos FindEmptyPos(MonsterType type, BoardPos pos) {

            int[,] vectors = GetAnnoyingGridSearchVectors(type);
            List<int[]> shuffledVectors = ShuffleVectors(vectors);

            foreach (int[] vector in shuffledVectors) {
                int colIdx = vector[0];
                int rowIdx = vector[1];
                // Vector rows are {column, row} while BoardPos takes the row first: a node at row
                // 2, column 3 with vector {-1, 1} gives row 3, column 2.
                BoardPos newPos = new BoardPos(pos.rowIdx + rowIdx, pos.columnIdx + colIdx);
                if (boardManager.IsEmpty(newPos)) {
                    return newPos;
                }
            }

            return null;
        }

        private List<int[]> ShuffleVectors(int[,] array) {
            List<int[]> vectorList = new List<int[]>();
            for (int i = 0; i < array.GetLength(0); i++) {
                int x = array[i, 0];
                int y = array[i, 1];
                vectorList.Add(new int[] { x, y });
            }
            return vectorList.OrderBy(x => StageMaker.random.Next()).ToList();
        }

        /// <summary>
        /// Before he eats other monsters, he will find the most annoying spot for himself
        /// </summary>
        private int[,] GetAnnoyingGridSearchVectors(MonsterType type) {
            // The search pattern is the opposite of the monster's own: orthogonal movers get
            // diagonal neighbors, diagonal movers get orthogonal ones, and every other type gets
            // all eight.
            if (type == MonsterType.B1 || type == MonsterType.B2 || type == MonsterType.R1 || type == MonsterType.R2) {
                return  MonsterInfo.GetGridSearchVectors(MonsterType.B3);
            } else if (type == MonsterType.B3 || type == MonsterType.R3) {
                return MonsterInfo.GetGridSearchVectors(MonsterType.B1);
            }
            return MonsterInfo.GetGridSearchVectors(MonsterType.B4);
        }

        private void PlaceStageItem(GridItemType type) {
            // If the board has no empty cell, the item is dropped without notice.
            BoardPos pos = boardManager.FindEmptyBoardPosByRandom();
            if (pos != null) {
                boardManager.PutStageItem(type, pos);
            }
        }
    }
}
