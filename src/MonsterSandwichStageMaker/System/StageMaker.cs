/*
 * Builds one random stage. Run makes a fresh Config, Context and board, then runs seven states
 * once each in a fixed order, all sharing that config, context and board. ShowJson must be called
 * after Run, because it reads the board that Run creates. It writes the stage as one JSON line on
 * standard output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using MonsterSandwichStageMaker.States;

namespace MonsterSandwichStageMaker.System {
    class StageMaker {
        /// <summary>
        /// One unseeded generator that every chooser draws from, so each run gives a different
        /// stage.
        /// </summary>
        public static Random random = new Random();

        private int id;
        private BoardManager boardManager;

        public StageMaker(int id) {
            this.id = id;
        }

        public void Run(GridItemType[] stageItems) {
            var config = new Config(stageItems);
            var context = new Context();
            boardManager = new BoardManager(config.row, config.column);

            State[] states = {
                new FixOuterMonsterTypeState(),
                new FixStartOuterMonsterPosState(),
                new FixBranchState(),
                new PlaceMonsterState(),
                new PlaceCrosshairState(),
                new MoveToHandState(),
                new FinalState()
            };
            foreach (var state in states) {
                state.Execute(config, context, boardManager);
            }
        }

        /// <summary>
        /// Prints the stage in the game's stage format, row 0 first.
        /// </summary>
        public void ShowJson() {
            // Cast walks the 2D array row by row, so a cell's index in types is rowIdx * column +
            // columnIdx: on the 6 by 5 board, cell (1, 2) is index 7.
            var nodes = boardManager.nodes.Cast<Node>().ToList();
            // pieces lists the hand counts in enum order, B1 to R4, and max is their sum.
            var stage = new {
                id = id,
                row = boardManager.row,
                column = boardManager.column,
                types = nodes.Select(x => (int)Enum.Parse<GridItemType>(x.monster != null ? x.monster.type.ToString() : x.type.ToString())).ToArray(),
                pieces = boardManager.hands.Values.ToArray(),
                max = boardManager.hands.Values.Sum(),
                targets = nodes.Where(x => x.hasCrosshair).Select(x => ToJsonPos(x.pos)).ToList(),
                fallFaces = new List<object>(),
                hint = ToJsonPos(boardManager.hint)
            };
            Console.WriteLine(JsonMapper.ToJson(stage));
        }

        private static object ToJsonPos(BoardPos pos) {
            return new { row = pos.rowIdx, column = pos.columnIdx };
        }
    }
}
