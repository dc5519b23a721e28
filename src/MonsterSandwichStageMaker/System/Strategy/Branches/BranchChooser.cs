using System.Collections.Generic;
using System.Linq;

namespace MonsterSandwichStageMaker.System.Strategy.Branches {
    class BranchChooser {
        /// <summary>
        /// A random, non-empty part of the candidates.
        /// </summary>
        public List<Branch> choose(List<Branch> branches) {
            var count = StageMaker.random.Next(1, branches.Count + 1);
            return branches.OrderBy(x => StageMaker.random.Next()).Take(count).ToList();
        }
    }
}
