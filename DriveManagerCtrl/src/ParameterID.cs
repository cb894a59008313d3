/*
 * Identifies a device parameter by number plus an optional array index, where the index value
 * 0xffff means "not an array". The type provides equality, hashing and ordering so IDs can be used
 * as dictionary keys and in sorted sets, and it converts to and from a "number" or "number.index"
 * text form. It also maps an ID to a 32-bit transfer offset.
 */
using System;
using System.Collections.Generic;

namespace DriveManagerCtrl
{
    /// <summary>
    /// Identifier for a parameter (device independent) - consisting of a number and, if array data, an index
    /// </summary>
    public class ParameterID : IComparable, Interfaces.IParameterID
    {
        private ushort _index;
        /// <summary>
        /// Sentinel stored in _index for non-array parameters; it cannot be passed as a real index.
        /// </summary>
        private const ushort NoIndex = 0xffff;
        public UInt16 Number { get; set; }
        /// <summary>
        /// Reports 0 for non-array parameters, so use IsArray to tell them apart from index 0.
        /// </summary>
        public int Index
        {
            get
            {
                if (_index == NoIndex)
                    return 0;
                else return _index;
            }
        }
        public ParameterID(ushort number, ushort index = NoIndex)
        {
            Number = number;
            _index = index;
        }
        public bool IsArray()
        {
            return _index != NoIndex;
        }
        /// <summary>
        /// Offset for data transfer like read/write parameters or get basic information
        /// </summary>
        public uint GetIndexOffset()
        {
            // Number goes in the upper 16 bits above 0x2000, and an array index is stored
            // one-based in the low bits, e.g. Number 5 with index 3 gives 0x20050000 + 4 =
            // 0x20050004.
            uint offset = (0x2000u + Number) * 0x10000u;
            if (IsArray())
            {
                offset += (uint)Index + 1;
            }
            return offset;
        }

        public override bool Equals(object obj)
        {
            if (obj is ParameterID other)
            {
                // Compares the raw _index, so a non-array ID is not equal to the same number with
                // index 0.
                return other.Number == Number && other._index == _index;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Uses Index, so non-array and index-0 IDs share a hash, while Equals still keeps them
            // apart.
            return Index + Number * 1024;
        }

        public override string ToString()
        {
            if(_index == NoIndex)
            {
                return Number.ToString().PadLeft(3, '0');
            } else {
                return Number.ToString().PadLeft(3, '0') + "." + _index.ToString();
            }
        }
        public static ParameterID FromString(string paramIdAsString)
        {
            // "012" gives number 12 and no index, and "12.3" gives number 12 with index 3; any
            // other form returns null.
            string[] splitted = paramIdAsString.Split('.');
            ushort number;
            if(splitted.Length == 1 && ushort.TryParse(splitted[0], out number))
            {
                return new ParameterID(number);
            }
            ushort index;
            if(splitted.Length == 2 && ushort.TryParse(splitted[0], out number) && ushort.TryParse(splitted[1], out index))
            {
                return new ParameterID(number, index);
            }
            return null;
        }

        public int CompareTo(object obj)
        {
            ParameterID paramID = obj as ParameterID;
            // Orders by Number, then by raw _index, so a non-array ID sorts after every indexed ID
            // with the same number.
            if(paramID.Number == Number && paramID._index == _index)
            {
                return 0;
            }
            if(paramID.Number != Number)
            {
                if(Number >= paramID.Number)
                    return 1;
                else 
                    return -1;
            }
            else
            {
                if (_index >= paramID._index)
                    return 1;
                else
                    return -1;
            }
        }
    }

    /// <summary>
    /// Passes through to the instance Equals and GetHashCode of the first argument.
    /// </summary>
    internal class ParameterIDEqualityComparer : IEqualityComparer<Interfaces.IParameterID>
    {
        public bool Equals(Interfaces.IParameterID x, Interfaces.IParameterID y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(Interfaces.IParameterID obj)
        {
            return obj.GetHashCode();
        }
    }
    public class ParameterIDComparer : IComparer<ParameterID>
    {
        public int Compare(ParameterID x, ParameterID y)
        {
            return x.CompareTo(y);
        }
    }
}
