using System.Collections.Generic;

namespace MonsterSandwichStageMaker.System.Strategy.Crosshairs {
    class CrosshairChooser {
        /// <summary>
        /// One random inner node of each branch gets a crosshair.
        /// </summary>
        public void choose(List<Branch> branches) {
            foreach (var branch in branches) {
                var innerNodes = branch.GetInnerNodes();
                innerNodes[StageMaker.random.Next(innerNodes.Count)].hasCrosshair = true;
            }
        }
    }
}
