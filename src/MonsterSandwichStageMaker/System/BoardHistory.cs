/*
 * Holds a board snapshot: its size, a grid of nodes and a copy of the hand counts per monster
 * type.
 */
using System.Collections.Generic;
using System.Linq;

namespace MonsterSandwichStageMaker.System {
    class BoardHistory {
        public int row;
        public int column;
        public Node[,] nodes;
        public Dictionary<Monsters.MonsterType, int> hands;

        public BoardHistory(int row, int column) {
            this.row = row;
            this.column = column;

            InitNodes();
        }

        /// <summary>
        /// Fills every cell of the row-by-column grid with a new node that carries its own
        /// position, so nodes[r, c].pos matches its index.
        /// </summary>
        void InitNodes() {
            nodes = new Node[this.row, this.column];
            for (int row = 0; row < this.row; row += 1) {
                for (int column = 0; column < this.column; column += 1) {
                    nodes[row, column] = new Node(new BoardPos(row, column));
                }
            }
        }

        public void SetHands(Dictionary<Monsters.MonsterType, int> hands) {
            // Builds a new dictionary, so later changes to the caller's hand counts do not change
            // this snapshot.
            this.hands = hands.ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
