/*
 * Picks one candidate, each equally likely; an empty list makes the indexing throw.
 */
using System.Collections.Generic;

namespace MonsterSandwichStageMaker.System.Strategy.Nodes {
    class EndOuterNodeChooser {
        public Node choose(List<Node> candidates) {
            return candidates[StageMaker.random.Next(candidates.Count)];
        }
    }
}
