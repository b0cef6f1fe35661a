using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace QuavaVan
{
    /// <summary>
    /// The CC-number store: one 24-byte record per member with a CC number, holding the member
    /// number (4 bytes, little-endian) and the SHA-1 hash (20 bytes) of the member number and CC
    /// number (each 4 bytes, little-endian), so the file does not give away the CC numbers.
    /// </summary>
    public class HashStore
    {
        public const string FileName = "fistsentries.dat";

        public const int RecordSize = 24;

        public enum ExistsState { NotFound, FoundCorrect, FoundIncorrect }

        private readonly List<byte[]> records;

        private readonly Dictionary<int, byte[]> hashes;

        private HashStore(int capacity)
        {
            records = new List<byte[]>(capacity);
            hashes = new Dictionary<int, byte[]>(capacity);
        }

        public static HashStore Create(int capacity)
        {
            return new HashStore(capacity);
        }

        public int Count
        {
            get { return records.Count; }
        }

        /// <summary>
        /// Record for a member and CC number, in the file layout.
        /// </summary>
        public static byte[] CreateRecord(int memberNo, int ccNo)
        {
            byte[] record = new byte[RecordSize];
            BitConverter.GetBytes(memberNo).CopyTo(record, 0);
            Hash(memberNo, ccNo).CopyTo(record, 4);
            return record;
        }

        private static byte[] Hash(int memberNo, int ccNo)
        {
            byte[] data = new byte[8];
            BitConverter.GetBytes(memberNo).CopyTo(data, 0);
            BitConverter.GetBytes(ccNo).CopyTo(data, 4);
            using (SHA1 sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(data);
            }
        }

        /// <returns>Number of records held after loading the file</returns>
        public int DeSerialize(string path)
        {
            return DeSerialize(File.ReadAllBytes(path), false);
        }

        /// <summary>
        /// Adds the records in data (whole 24-byte records) to the store, after clearing it unless append.
        /// </summary>
        /// <returns>Number of records held</returns>
        public int DeSerialize(byte[] data, bool append)
        {
            if (data.Length % RecordSize != 0)
            {
                throw new ArgumentException(string.Format("Entries data length {0} is not a multiple of {1}", data.Length, RecordSize));
            }
            if (!append)
            {
                records.Clear();
                hashes.Clear();
            }
            for (int offset = 0; offset < data.Length; offset += RecordSize)
            {
                byte[] record = new byte[RecordSize];
                Array.Copy(data, offset, record, 0, RecordSize);
                records.Add(record);
                hashes[BitConverter.ToInt32(record, 0)] = record;
            }
            return records.Count;
        }

        public void Serialize(string path)
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                foreach (byte[] record in records)
                {
                    fileStream.Write(record, 0, RecordSize);
                }
            }
        }

        public ExistsState Exists(int memberNo, int ccNo)
        {
            if (!hashes.TryGetValue(memberNo, out byte[] record))
            {
                return ExistsState.NotFound;
            }
            byte[] hash = Hash(memberNo, ccNo);
            for (int i = 0; i < hash.Length; i++)
            {
                if (record[4 + i] != hash[i])
                {
                    return ExistsState.FoundIncorrect;
                }
            }
            return ExistsState.FoundCorrect;
        }
    }
}
