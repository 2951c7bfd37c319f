/*
 * Pairs a value with a success flag that only the value constructor sets, so FailureResult and
 * default instances report failure.
 */
namespace AldaVio.Core.Runtime {
    public struct Result<T> {
        public Result(T value) : this() {
            this.Value = value;
            this.Success = true;
        }

        public static readonly Result<T> FailureResult;

        public bool Success { get; private set; }
        public T Value { get; private set; }
    }
}
