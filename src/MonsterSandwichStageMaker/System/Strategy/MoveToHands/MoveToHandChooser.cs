using System.Collections.Generic;
using System.Linq;

namespace MonsterSandwichStageMaker.System.Strategy.MoveToHands {
    class MoveToHandChooser {
        public Node ChooseStartOuterMonster(Context context) {
            return context.startOuterMonsterNode;
        }

        /// <summary>
        /// A random, possibly empty, part of the inner nodes.
        /// </summary>
        public List<Node> ChooseInnerMonster(Context context) {
            return context.branches.SelectMany(x => x.GetInnerNodes()).Where(x => StageMaker.random.Next(2) == 0).ToList();
        }

        /// <summary>
        /// A random, possibly empty, part of the branches' end nodes.
        /// </summary>
        public List<Node> ChooseOuterMonster(Context context) {
            return context.branches.Select(x => x.GetEndOuterNode()).Where(x => StageMaker.random.Next(2) == 0).ToList();
        }

        public Node GetHintNode(Context context) {
            return context.startOuterMonsterNode;
        }
    }
}
