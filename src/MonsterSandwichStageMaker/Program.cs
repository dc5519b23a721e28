using MonsterSandwichStageMaker.System;

namespace MonsterSandwichStageMaker {
    class Program {
        static void Main(string[] args) {
            StageMaker sm = new StageMaker(1);
            // The cast selects the GridItemType[] overload of Run for a null argument.
            sm.Run((GridItemType[])null);
            sm.ShowJson();
        }
    }
}
