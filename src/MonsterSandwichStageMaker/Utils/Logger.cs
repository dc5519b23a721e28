using System;

namespace MonsterSandwichStageMaker.Utils {
    /// <summary>
    /// Writes the log to standard error, so that standard output holds only the stage JSON.
    /// </summary>
    class Logger {
        private static readonly Logger instance = new Logger();

        public static Logger GetInstance() {
            return instance;
        }

        public void WriteLine(string text) {
            Console.Error.WriteLine(text);
        }
    }
}
