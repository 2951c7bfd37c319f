/*
 * Wraps a byte count and formats it as localized text, picking the largest binary unit whose value
 * reaches one. Unit names come from a semicolon-separated string table entry, with one entry for
 * sizes and one for speeds. long.MaxValue prints as unknown. Implicit conversions to and from long
 * let it stand in for plain counts.
 */
using System;
using AldaVio.Core.Runtime;
using AldaVio.Startup.Resources;

namespace AldaVio.Core.Network {
    public struct DataSize {
        public DataSize(long size) {
            this.size = size;
        }

        public override string ToString() {
            return ToString(SizeFormat.Regular);
        }

        public string ToString(SizeFormat format) {
            // Example: 1,572,864 bytes is 1536 kilobytes and 1.5 megabytes but under one gigabyte,
            // so MegaBytes is chosen; 1023 bytes stays in Bytes.
            SizeMeasure measure = SizeMeasure.Bytes;
            if (GigaBytes >= 1) {
                measure = SizeMeasure.GigaBytes;
            } else if (MegaBytes >= 1) {
                measure = SizeMeasure.MegaBytes;
            } else if (KiloBytes >= 1) {
                measure = SizeMeasure.KiloBytes;
            } else {
                measure = SizeMeasure.Bytes;
            }
            return ToString(measure, format);
        }

        public string ToString(SizeMeasure measure) {
            return ToString(measure, SizeFormat.Regular);
        }

        public string ToString(SizeMeasure measure, SizeFormat format) {
            if (size == long.MaxValue) {
                return StringTable.GetString("DataSize.Unknown");
            }
            string indx = format == SizeFormat.Regular ? "Sizes" : "Speeds";
            // Speeds up to exactly one megabyte drop decimals with F0; sizes and faster speeds use
            // F with the culture's default decimal count.
            string mask = format == SizeFormat.Regular
                ? "F"
                : MegaBytes > 1
                    ? "F"
                    : "F0";
            // The parts are indexed by SizeMeasure's integer value, so the entry must list units
            // in the enum's order; empty parts are dropped and would shift the rest.
            string[] suffixes = StringTable.GetString(string.Format("DataSize.{0}", indx))
                    .Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string text = string.Empty;
            switch (measure) {
                case SizeMeasure.Bytes:
                    text = Bytes.ToString();
                    break;
                case SizeMeasure.KiloBytes:
                    text = KiloBytes.ToString(mask);
                    break;
                case SizeMeasure.MegaBytes:
                    text = MegaBytes.ToString(mask);
                    break;
                case SizeMeasure.GigaBytes:
                    text = GigaBytes.ToString(mask);
                    break;
            }
            return string.Format("{0} {1}", text, suffixes[(int)measure]);
        }

        public static implicit operator DataSize(long size) {
            return new DataSize(size);
        }

        public static implicit operator DataSize(int size) {
            return new DataSize(size);
        }

        public static implicit operator long(DataSize size) {
            return size.size;
        }

        /// <summary>
        /// Outside int range the value wraps to its low 32 bits unless the code is compiled as
        /// checked.
        /// </summary>
        public static explicit operator int(DataSize size) {
            return (int)size.size;
        }

        public long Bytes {
            get {
                return size;
            }
        }

        /// <summary>
        /// Each unit step divides by 1024 in float, so very large counts lose precision.
        /// </summary>
        public float KiloBytes {
            get {
                return Bytes / 1024f;
            }
        }

        public float MegaBytes {
            get {
                return KiloBytes / 1024f;
            }
        }

        public float GigaBytes {
            get {
                return MegaBytes / 1024f;
            }
        }

        private long size;
    }
}
