// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes; not available here).
// The values are kept plainly: nothing is hidden.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        /// <summary>
        /// The real ObscuredInt can report tampered values to its cheating detector; this one
        /// checks nothing.
        /// </summary>
        private int value;
        private ObscuredInt(int v) { value = v; }
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
        public static implicit operator int(ObscuredInt v) { return v.value; }
        public static ObscuredInt operator ++(ObscuredInt v) { return v.value + 1; }
        public static ObscuredInt operator --(ObscuredInt v) { return v.value - 1; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredLong
    {
        private long value;
        private ObscuredLong(long v) { value = v; }
        public static implicit operator ObscuredLong(long v) { return new ObscuredLong(v); }
        public static implicit operator long(ObscuredLong v) { return v.value; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public sealed class ObscuredString
    {
        private readonly string value;
        private ObscuredString(string v) { value = v; }
        public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
        public static implicit operator string(ObscuredString v) { return v?.value; }
        public override string ToString() { return value; }
    }
}
