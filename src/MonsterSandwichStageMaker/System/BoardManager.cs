using System;
using System.Collections.Generic;
using System.Linq;
using MonsterSandwichStageMaker.Monsters;
using MonsterSandwichStageMaker.Utils;

namespace MonsterSandwichStageMaker.System {
    class BoardManager {
        public int row;
        public int column;
        public Node[,] nodes;
        /// <summary>
        /// Monsters put on the board, by type.
        /// </summary>
        public Dictionary<MonsterType, int> appearedCount = new Dictionary<MonsterType, int>();
        /// <summary>
        /// The hand's count of each type, in enum order.
        /// </summary>
        public Dictionary<MonsterType, int> hands = Enum.GetValues<MonsterType>().ToDictionary(x => x, x => 0);
        public BoardPos hint;

        public BoardManager(int row, int column) {
            this.row = row;
            this.column = column;
            nodes = new BoardHistory(row, column).nodes;
        }

        public void PutNodeAt(Node node, bool isExtra) {
            nodes[node.pos.rowIdx, node.pos.columnIdx] = node;
            if (node.monster != null) {
                appearedCount.TryGetValue(node.monster.type, out int count);
                appearedCount[node.monster.type] = count + 1;
            }
            Logger.GetInstance().WriteLine((isExtra ? "Put extra " : "Put ") + node.type + " " + node.monster + " @ " + node.pos);
        }

        public bool IsInBoard(BoardPos pos) {
            return 0 <= pos.rowIdx && pos.rowIdx < row && 0 <= pos.columnIdx && pos.columnIdx < column;
        }

        public Node GetNodeAt(BoardPos pos) {
            return nodes[pos.rowIdx, pos.columnIdx];
        }

        public bool IsEmpty(BoardPos pos) {
            return IsInBoard(pos) && GetNodeAt(pos).type == NodeType.Empty;
        }

        /// <summary>
        /// Null when no cell is empty.
        /// </summary>
        public BoardPos FindEmptyBoardPosByRandom() {
            var empties = nodes.Cast<Node>().Where(x => x.type == NodeType.Empty).ToList();
            if (empties.Count == 0) {
                return null;
            }
            return empties[StageMaker.random.Next(empties.Count)].pos;
        }

        public List<Node> GetNodesByColorMonster(MonsterColor color) {
            return nodes.Cast<Node>().Where(x => x.monster != null && MonsterInfo.GetColor(x.monster.type) == color).ToList();
        }

        public void SetCrosshair(BoardPos pos) {
            GetNodeAt(pos).hasCrosshair = true;
        }

        public void PutStageItem(GridItemType type, BoardPos pos) {
            GetNodeAt(pos).type = Enum.Parse<NodeType>(type.ToString());
        }

        public void SetHintNode(Node node) {
            hint = node.pos;
        }

        /// <summary>
        /// The end node that a branch holds carries no monster, so the monster is taken from the
        /// board's node at the same cell. The cell is left empty and keeps its crosshair.
        /// </summary>
        public void MoveToHand(Node node) {
            var boardNode = GetNodeAt(node.pos);
            hands[boardNode.monster.type] += 1;
            boardNode.type = NodeType.Empty;
            boardNode.monster = null;
        }
    }
}
