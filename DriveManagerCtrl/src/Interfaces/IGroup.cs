/*
 * A parameter group node with an id, a full name, its parameters and their count, and settable
 * child groups that form a tree.
 */
using System.Collections.Generic;

namespace DriveManagerCtrl.Interfaces
{
    public interface IGroup
    {
        List<IGroup> SubGroups { get; set; }

        ushort GroupId { get; set; }

        int ParametersCount { get; }

        List<IParameter> Parameters { get; }

        string FullName { get; set; }
    }
}
