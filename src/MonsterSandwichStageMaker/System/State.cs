/*
 * One step of stage making; StageMaker.Run calls each state's Execute once.
 */
namespace MonsterSandwichStageMaker.System {
    interface State {
        void Execute(Config config, Context context, BoardManager boardManager);
    }
}
