/*
 * Wraps Visual Basic's Like operator with binary, case-sensitive comparison, for plain strings and
 * for IStringComparable values through their StringValue. Like treats the argument as the pattern.
 * Slike swaps the roles, so the instance's value is the pattern and the argument is the text
 * tested. Only the order of the two values changes between them.
 */
using System.Runtime.CompilerServices;

namespace AldaVio.Core.Runtime {
    public static class ComparisonExtensions {
        /// <summary>
        /// Example: a StringValue of "abc" with compare "a?c" is true, while "A?c" is false because
        /// the comparison is binary.
        /// </summary>
        public static bool Like(this IStringComparable instance, string compare) {
            return Microsoft.VisualBasic.CompilerServices.Operators.LikeString(
                instance.StringValue,
                compare,
                Microsoft.VisualBasic.CompareMethod.Binary
            );
        }

        public static bool Like(this IStringComparable instance, IStringComparable compare) {
            return Microsoft.VisualBasic.CompilerServices.Operators.LikeString(
                instance.StringValue,
                compare.StringValue,
                Microsoft.VisualBasic.CompareMethod.Binary
            );
        }

        /// <summary>
        /// Example: a StringValue of "a*" matches a compare of "abc", since here the instance
        /// supplies the pattern.
        /// </summary>
        public static bool Slike(this IStringComparable instance, string compare) {
            return Microsoft.VisualBasic.CompilerServices.Operators.LikeString(
                compare,
                instance.StringValue,
                Microsoft.VisualBasic.CompareMethod.Binary
            );
        }

        public static bool Slike(this IStringComparable instance, IStringComparable compare) {
            return Microsoft.VisualBasic.CompilerServices.Operators.LikeString(
                compare.StringValue,
                instance.StringValue,
                Microsoft.VisualBasic.CompareMethod.Binary
            );
        }

        public static bool Like(this string instance, string compare) {
            return Microsoft.VisualBasic.CompilerServices.Operators.LikeString(
                instance,
                compare,
                Microsoft.VisualBasic.CompareMethod.Binary
            );
        }
    }
}
