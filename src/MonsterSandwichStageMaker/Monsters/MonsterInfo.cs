/*
 * Describes a monster by its type alone and maps types to a color and to a set of grid step
 * vectors. Types B1, B2, R1 and R2 step orthogonally, B3 and R3 step diagonally, and B4 and R4
 * step in all eight directions. Every type other than B1 to B4 counts as red. Equality, hash code
 * and string form depend only on the type, so two instances with the same type are interchangeable
 * as dictionary keys.
 */
using System;

namespace MonsterSandwichStageMaker.Monsters {
    internal class MonsterInfo : ICloneable, IEquatable<MonsterInfo> {
        public MonsterType type;

        /// <summary>
        /// Each row is one step written as {column offset, row offset}, which is the order
        /// FinalState reads them in; these four reach the orthogonal neighbors.
        /// </summary>
        private static readonly int[,] GRID_PATH_HORIZONTAL_VERTICAL =
           {
                { -1, 0 }, { 0, 1 }, { 1, 0 }, { 0, -1 }
                };

        private static readonly int[,] GRID_PATH_DIAGONAL =
            {
               { -1, -1 }, { 1, 1 }, { 1, -1 }, { -1, 1 } };

        private static readonly int[,] GRID_PATH_HORIZONTAL_VERTICAL_DIAGONAL =
        {{ -1, 0 }, { 0, 1 }, { 1, 0 }, { 0, -1 } ,
                { -1, -1 }, { 1, 1 }, { 1, -1 }, { -1, 1 }};

        public MonsterInfo(MonsterType type) {
            this.type = type;
        }

        object ICloneable.Clone() {
            return Clone();
        }

        public int[,] GetGridSearchVectors() {
            return GetGridSearchVectors(type);
        }

        /// <summary>
        /// Returns the shared static array itself, so every caller with the same movement class
        /// gets the same instance. Any type outside the eight listed throws
        /// InvalidOperationException.
        /// </summary>
        public static int[,] GetGridSearchVectors(MonsterType type) {
            int[,] vectors = null;

            switch (type) {
                case MonsterType.B1:
                case MonsterType.B2:
                case MonsterType.R1:
                case MonsterType.R2:
                    vectors = GRID_PATH_HORIZONTAL_VERTICAL;
                    break;
                case MonsterType.B3:
                case MonsterType.R3:
                    vectors = GRID_PATH_DIAGONAL;
                    break;
                case MonsterType.B4:
                case MonsterType.R4:
                    vectors = GRID_PATH_HORIZONTAL_VERTICAL_DIAGONAL;
                    break;
                default:
                    throw new InvalidOperationException("Unknow monster type " + type + " found");
            }

            return vectors;
        }

        public static MonsterColor GetColor(MonsterType type) {
            if (type == MonsterType.B1 || type == MonsterType.B2 || type == MonsterType.B3 || type == MonsterType.B4) {
                return MonsterColor.Blue;
            } else {
                return MonsterColor.Red;
            }
        }

        /// <summary>
        /// Anything that is not Red, including Blue, maps to Red.
        /// </summary>
        public static MonsterColor GetOppositeColor(MonsterColor color) {
            if (color == MonsterColor.Red) {
                return MonsterColor.Blue;
            } else {
                return MonsterColor.Red;
            }
        }

        public MonsterInfo Clone() {
            // A shallow copy is complete here because the only field is the enum type.
            return (MonsterInfo)this.MemberwiseClone();
        }

        public bool Equals(MonsterInfo other) {
            if (other == null) return false;
            return this.type == other.type;
        }

        public override bool Equals(object other) {
            if (other == null) return false;
            if (other is MonsterInfo) {
                return Equals(other as MonsterInfo);
            }
            return false;
        }

        public override int GetHashCode() {
            return this.type.GetHashCode();
        }

        public override string ToString() {
            return string.Empty + type;
        }
    }
}
