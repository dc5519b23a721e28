/*
 * Runs a StageMaker built with 1, passing null to Run, then calls ShowJson.
 */
using MonsterSandwichStageMaker.System;

namespace MonsterSandwichStageMaker {
    class Program {
        static void Main(string[] args) {
            StageMaker sm = new StageMaker(1);
            sm.Run(null);
            sm.ShowJson();
        }
    }
}
