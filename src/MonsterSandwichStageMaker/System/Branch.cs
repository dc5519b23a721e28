using System.Collections.Generic;
using System.Linq;

namespace MonsterSandwichStageMaker.System {
    /// <summary>
    /// The free cells in one direction from the start outer monster, in walking order.
    /// </summary>
    class Branch {
        public List<Node> nodes = new List<Node>();
        public List<Node> endOuterMonsterCandidateNodes = new List<Node>();
        private Node endOuterNode;

        public void Add(Node node) {
            nodes.Add(node);
        }

        /// <summary>
        /// The end outer monster needs at least one inner monster between it and the start.
        /// </summary>
        public void AnalyzeMonstersPlacement() {
            endOuterMonsterCandidateNodes = nodes.Skip(1).ToList();
        }

        public bool IsValidForMonstersPlacement() {
            return endOuterMonsterCandidateNodes.Count > 0;
        }

        public void SetEndOuterNode(Node node) {
            endOuterNode = node;
        }

        public Node GetEndOuterNode() {
            return endOuterNode;
        }

        public List<Node> GetInnerNodes() {
            return nodes.TakeWhile(x => x != endOuterNode).ToList();
        }
    }
}
