/*
 * Holds a node in the parameter group tree: a node with no subgroups owns its parameters directly,
 * while a node with subgroups reports the combined parameters and count of its children, gathered
 * recursively. FullName is built from the numeric ids and the name.
 */
using System;
using System.Collections.Generic;
using DriveManagerCtrl.Interfaces;

namespace DriveManagerCtrl
{
    public class DriveGroup : IGroup
    {
        public enum Type
        {
            SubGroup=0,
            Group =1
        }
        public string? FullName { get; set; }
        public string? Name { get; set; }
        public ushort GroupId { get; set; }
        public Type GroupType { get; set; }
        public List<IGroup>? SubGroups { get; set; }

        private List<IParameter> _parameters = new List<IParameter>();
        public DriveGroup()
        {
            SubGroups = new List<IGroup>();
        }
        public int ParametersCount
        {
            get
            {
                int count = 0;
                // Once any subgroup exists, this node's own _parameters are ignored and the count
                // is the recursive sum over its children.
                if(SubGroups.Count == 0)
                {
                    return _parameters.Count;
                }
                foreach(var item in SubGroups)
                {
                    count += item.ParametersCount;
                }
                return count;
            }
        }

        public List<IParameter> Parameters
        {
            get
            {
                if (SubGroups!.Count == 0)
                {
                    // This is the live backing list, so callers that Add to it, as the group
                    // builders do, fill this group.
                    return _parameters!;
                }
                else
                {
                    // A fresh list is built on every call here, so adding to it changes nothing
                    // stored in the tree.
                    List<IParameter> parameters = new List<IParameter>();
                    foreach (var subGroup in SubGroups)
                    {
                        parameters.AddRange(subGroup.Parameters);
                    }
                    return parameters;
                }
            }
        }

        public void GenerateGroupFullName(string groupName, ushort groupId, ushort subgroupId = 65535)
        {
            // Example: groupId 3 and name Motor with the default 65535 gives "3-** Motor";
            // subgroupId 2 gives "3-2* Motor".
            FullName = subgroupId == 65535 ? groupId.ToString() + "-** " + groupName : groupId.ToString() + "-" + subgroupId.ToString() + "* " + groupName;
           
        }
    }
}
