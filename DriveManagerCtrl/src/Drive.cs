using System;
using System.Collections.Generic;
using System.Linq;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl
{
    /// <summary>
    /// Common part of both drive families: the parameter dictionary, the group tree, the download
    /// order and the start-up list. A supported parameter is in the start-up list when its value
    /// differs from its default or when it was added explicitly.
    /// </summary>
    public abstract class Drive : IDrive
    {
        /// <summary>
        /// Hears why a drive could not be created; the factories return null instead of throwing.
        /// </summary>
        public static Action<Exception> DiagnosticCreateError;

        private readonly HashSet<IParameterID> _explicitStartUpList = new HashSet<IParameterID>();

        protected Drive(Dictionary<IParameterID, IParameter> parameters)
        {
            Parameters = parameters;
        }

        public DriveDescriptor DriveDescriptor { get; set; }

        public DriveType DriveType { get; protected set; }

        public Dictionary<IParameterID, IParameter> Parameters { get; }

        public List<IParameterID> DownloadOrder { get; } = new List<IParameterID>();

        public IGroup AllParametersGroup { get; set; }

        public event EventHandler ParameterChanged;

        public static Drive CreateDrive(DriveDescriptor driveDescriptor, DriveType driveType)
        {
            switch (driveDescriptor.Family)
            {
                case DriveFamily.P400:
                    return P400Drive.Create(driveDescriptor, driveType, 0);
                case DriveFamily.P600:
                    return P600Drive.Create(driveDescriptor, driveType, 0);
                default:
                    return null;
            }
        }

        public static string GetValidOptionCombinations(string baseDrive, string databaseVersion)
        {
            return P400Drive.GetValidOptionCombinations(baseDrive, databaseVersion);
        }

        public IParameter GetParameter(IParameterID paramID)
        {
            return Parameters.TryGetValue(paramID, out IParameter parameter) ? parameter : null;
        }

        public void SetParameterValue(IParameterID paramID, string value, bool triggerEvent = true)
        {
            IParameter parameter = GetParameter(paramID);
            if (parameter == null)
            {
                return;
            }
            parameter.Value = value;
            if (triggerEvent)
            {
                OnParameterChanged(paramID);
            }
        }

        public void ResetToDefault(IParameterID paramID)
        {
            IParameter parameter = GetParameter(paramID);
            if (parameter != null && parameter.IsWritable && !parameter.HasDefaultValue)
            {
                SetParameterValue(paramID, parameter.DefaultValue);
            }
        }

        public void ResetAllChangeableParameters()
        {
            foreach (IParameter parameter in Parameters.Values)
            {
                if (parameter.IsWritable && !parameter.HasDefaultValue)
                {
                    parameter.Value = parameter.DefaultValue;
                }
            }
            _explicitStartUpList.Clear();
        }

        public List<IParameter> GetStartUpListParametersInDownloadOrder()
        {
            return DownloadOrder.Where(IsInStartUpList).Select(GetParameter).ToList();
        }

        public bool IsInStartUpList(IParameterID paramID)
        {
            IParameter parameter = GetParameter(paramID);
            return parameter != null && parameter.IsSupportedByStartUpList
                && (!parameter.HasDefaultValue || _explicitStartUpList.Contains(paramID));
        }

        public void AddToStartUpList(IParameterID paramID, bool triggerEvent = true)
        {
            _explicitStartUpList.Add(paramID);
            if (triggerEvent)
            {
                OnParameterChanged(paramID);
            }
        }

        /// <summary>
        /// A changed value keeps a parameter in the list, so removing it also resets its value.
        /// </summary>
        public void RemoveFromStartUpList(IParameterID paramID)
        {
            _explicitStartUpList.Remove(paramID);
            ResetToDefault(paramID);
            OnParameterChanged(paramID);
        }

        /// <summary>
        /// All ids of one parameter number, ordered by index; a new list on every call.
        /// </summary>
        public List<IParameterID> GetParameterIDs(int number)
        {
            return Parameters.Keys.Where(id => id.Number == number).OrderBy(id => id.Index).ToList();
        }

        public List<int> GetAllParameterNumbers()
        {
            return Parameters.Keys.Select(id => (int)id.Number).Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// The major group id is the parameter number's hundreds: "3-41" is number 341, group 3.
        /// A group without parameters leaves the id unchanged.
        /// </summary>
        protected void GetMajorGroupId(ref int majorGroupId, DriveGroup group)
        {
            IParameter first = group.Parameters.FirstOrDefault();
            if (first != null)
            {
                majorGroupId = first.ParameterID.Number / 100;
            }
        }

        /// <summary>
        /// The minor group id of the group's last subgroup is the tens digit of its parameter
        /// numbers: number 341 is subgroup 4.
        /// </summary>
        protected int GetMinorGroupId(DriveGroup group)
        {
            IParameter first = group.SubGroups.LastOrDefault()?.Parameters.FirstOrDefault();
            return first == null ? 0 : first.ParameterID.Number / 10 % 10;
        }

        public virtual void BeginPolledBatch()
        {
        }

        public virtual void FlushPolledWrites()
        {
        }

        /// <summary>
        /// Lets a family take over a polled write; false hands it to the parameter's own storage.
        /// </summary>
        public virtual bool HandlePolledWrite(IParameterID paramID, int rawValue)
        {
            return false;
        }

        public virtual void Dispose()
        {
        }

        private void OnParameterChanged(IParameterID paramID)
        {
            var ids = new SortedSet<ParameterID>(new ParameterIDComparer())
            {
                paramID as ParameterID ?? new ParameterID(paramID.Number, paramID.IsArray() ? (ushort)paramID.Index : (ushort)0xffff)
            };
            ParameterChanged?.Invoke(this, new ParamChangedEventArgs(ids));
        }
    }
}
