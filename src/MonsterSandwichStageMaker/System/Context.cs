/*
 * Scratch state of one stage run: Run makes a fresh one and passes it to every state in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonsterSandwichStageMaker.Monsters;

namespace MonsterSandwichStageMaker.System {
    class Context {
        public MonsterType outerMonsterType;
        public BoardPos startOuterMonsterPos;
        public List<Branch> candidateBranches;
        public List<Branch> branches;
        public Node startOuterMonsterNode;
        /// <summary>
        /// Every type starts at zero, so lookups and += never miss a key.
        /// </summary>
        public Dictionary<MonsterType, int> innerMonsterTypeToHandCount = Enum.GetValues<MonsterType>().ToDictionary(x => x, x => 0);
        public int outerMonsterTypeToHandCount;
    }
}
