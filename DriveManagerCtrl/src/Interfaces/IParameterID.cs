/*
 * Parameter identity made of a settable Number and a read-only Index. Equality, hashing and
 * ordering are redeclared, and IDrive.Parameters uses these IDs as dictionary keys.
 */
using System;

namespace DriveManagerCtrl.Interfaces
{
    public interface IParameterID : IComparable
    {
        ushort Number { get; set; }

        int Index { get; }

        bool IsArray();

        uint GetIndexOffset();

        bool Equals(object obj);

        int GetHashCode();

        string ToString();

        int CompareTo(object obj);
    }
}
