/*
 * Immutable name-value pair; ToString returns the name only when it is a string, otherwise null.
 */
namespace AldaVio.Core.Runtime {
    public struct ValuePair<TName, TValue> {
        public ValuePair(TName name, TValue value) : this() {
            this.Name = name;
            this.Value = value;
        }

        public override string ToString() {
            return Name as string;
        }

        public TName Name { get; private set; }
        public TValue Value { get; private set; }
    }
}
