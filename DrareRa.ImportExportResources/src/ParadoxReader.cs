using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DrareRa.ImportExportResources;

/// <summary>
/// Reads Paradox tables (.DB, with memo text from the .MB file): alpha, number, integer and memo
/// fields, which is what the EasyWorship 2009 song table uses.
/// </summary>
public static class ParadoxReader
{
    /// <summary>
    /// A Paradox table read into memory: header, field descriptors and the chain of data blocks.
    /// </summary>
    public class ParadoxTable
    {
        private readonly byte[] db;
        private readonly byte[] mb;
        private readonly Encoding encoding;
        private readonly int recordSize;
        private readonly int headerSize;
        private readonly int blockSize;
        private readonly int firstBlock;
        private readonly byte[] fieldTypes;
        private readonly byte[] fieldSizes;

        public ParadoxTable(string directory, string tableName)
        {
            db = File.ReadAllBytes(Path.Combine(directory, tableName + ".DB"));
            string mbPath = Path.Combine(directory, tableName + ".MB");
            mb = File.Exists(mbPath) ? File.ReadAllBytes(mbPath) : null;

            recordSize = BitConverter.ToUInt16(db, 0x00);
            headerSize = BitConverter.ToUInt16(db, 0x02);
            blockSize = db[0x05] * 0x400;
            RecordCount = BitConverter.ToInt32(db, 0x06);
            firstBlock = BitConverter.ToUInt16(db, 0x0E);
            int fieldCount = BitConverter.ToUInt16(db, 0x21);
            int version = db[0x39];

            // Paradox 4 and later (version byte 5 and up) have an extended header with the code
            // page, and the field descriptors start after it.
            int codePage = version >= 5 ? BitConverter.ToUInt16(db, 0x6A) : 0;
            encoding = codePage != 0 ? Encoding.GetEncoding(codePage) : Encoding.Default;
            int pos = version >= 5 ? 0x78 : 0x58;

            fieldTypes = new byte[fieldCount];
            fieldSizes = new byte[fieldCount];
            for (int i = 0; i < fieldCount; i++)
            {
                fieldTypes[i] = db[pos++];
                fieldSizes[i] = db[pos++];
            }

            // Skip the table name pointer, the field name pointers and the table name itself.
            pos += 4 + 4 * fieldCount + (version >= 0x0C ? 261 : 79);
            var names = new List<string>();
            for (int i = 0; i < fieldCount; i++)
            {
                int end = Array.IndexOf(db, (byte)0, pos);
                names.Add(encoding.GetString(db, pos, end - pos));
                pos = end + 1;
            }
            FieldNames = names;
        }

        public IEnumerable<string> FieldNames { get; }

        public int RecordCount { get; }

        public IEnumerable<ParadoxRecord> Enumerate()
        {
            // Blocks are numbered from 1 and chained through their first word.
            for (int block = firstBlock; block != 0;)
            {
                int blockStart = headerSize + (block - 1) * blockSize;
                int next = BitConverter.ToUInt16(db, blockStart);
                // Offset of the last record in the block; negative when the block is empty.
                int lastOffset = BitConverter.ToInt16(db, blockStart + 4);
                for (int offset = 0; offset <= lastOffset; offset += recordSize)
                {
                    yield return readRecord(blockStart + 6 + offset);
                }
                block = next;
            }
        }

        private ParadoxRecord readRecord(int pos)
        {
            var values = new object[fieldTypes.Length];
            for (int i = 0; i < fieldTypes.Length; i++)
            {
                values[i] = readField(fieldTypes[i], pos, fieldSizes[i]);
                pos += fieldSizes[i];
            }
            return new ParadoxRecord(values);
        }

        private object readField(byte type, int pos, int size)
        {
            switch (type)
            {
                case 0x01: // Alpha, padded with zeros
                    int length = Array.IndexOf(db, (byte)0, pos, size);
                    return encoding.GetString(db, pos, (length < 0 ? pos + size : length) - pos);
                case 0x03: // Short
                case 0x04: // Long
                case 0x16: // Autoincrement
                case 0x06: // Number
                    // Big-endian with the sign bit flipped; all zeros means no value.
                    byte[] bytes = copy(db, pos, size);
                    if (bytes.All(b => b == 0))
                        return DBNull.Value;
                    if (type == 0x06 && (bytes[0] & 0x80) == 0)
                        bytes = bytes.Select(b => (byte)~b).ToArray();
                    else
                        bytes[0] ^= 0x80;
                    Array.Reverse(bytes);
                    if (type == 0x06)
                        return BitConverter.ToDouble(bytes, 0);
                    return type == 0x03 ? BitConverter.ToInt16(bytes, 0) : (object)BitConverter.ToInt32(bytes, 0);
                case 0x0C: // Memo
                    return encoding.GetString(readBlob(pos, size));
                default:
                    return copy(db, pos, size);
            }
        }

        /// <summary>
        /// The last 10 bytes of a memo field give the .MB offset (its low byte an index), the
        /// length and a modification number; shorter memos are held whole in the record.
        /// </summary>
        private byte[] readBlob(int pos, int size)
        {
            int leader = size - 10;
            uint offset = BitConverter.ToUInt32(db, pos + leader);
            int length = BitConverter.ToInt32(db, pos + leader + 4);
            if (length <= leader)
                return copy(db, pos, length);

            int index = (int)(offset & 0xFF);
            int blockStart = (int)(offset & 0xFFFFFF00);
            int dataStart;
            if (index == 0xFF)
            {
                // Type 2 block holding one blob after a 9-byte header.
                dataStart = blockStart + 9;
            }
            else
            {
                // Type 3 block: a table of 5-byte entries at 12, each starting with the offset in
                // 16-byte units.
                dataStart = blockStart + 16 * mb[blockStart + 12 + 5 * index];
            }
            return copy(mb, dataStart, length);
        }

        private static byte[] copy(byte[] source, int start, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(source, start, result, 0, length);
            return result;
        }
    }

    public class ParadoxRecord
    {
        public ParadoxRecord(object[] dataValues)
        {
            DataValues = dataValues;
        }

        public object[] DataValues { get; }
    }
}
