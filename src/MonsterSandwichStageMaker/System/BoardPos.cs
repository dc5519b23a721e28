/*
 * A zero-based board cell; with no Equals override, two positions compare by reference, not by
 * cell.
 */
namespace MonsterSandwichStageMaker.System {
    class BoardPos {
        public int rowIdx;
        public int columnIdx;

        public BoardPos(int rowIdx, int columnIdx) {
            this.rowIdx = rowIdx;
            this.columnIdx = columnIdx;
        }

        public override string ToString() {
            return "(" + rowIdx + ", " + columnIdx + ")";
        }
    }
}
