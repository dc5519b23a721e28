/*
 * One board cell: its position, what it holds, an optional monster, and crosshair and fallen rock
 * flags.
 */
using MonsterSandwichStageMaker.Monsters;

namespace MonsterSandwichStageMaker.System {
    class Node {
        public BoardPos pos;
        /// <summary>
        /// A node made with the constructor starts empty, with no monster and both flags false.
        /// </summary>
        public NodeType type = NodeType.Empty;
        public MonsterInfo monster;
        public bool hasCrosshair;
        public bool hasFallenRock;

        public Node(BoardPos pos) {
            this.pos = pos;
        }

        public static Node CreateNode(NodeType type, MonsterInfo monster, BoardPos pos) {
            var node = new Node(pos);
            node.type = type;
            node.monster = monster;
            return node;
        }
    }
}
