/*
 * Declares the drive contract: a disposable object that exposes its descriptor, its type, its
 * parameters keyed by IParameterID, their download order, a root parameter group and a
 * ParameterChanged event. It also declares operations to set or reset values, manage a start-up
 * list and batch polled writes. Guids holds two GUID strings and an alias for each. Lookups in
 * Parameters and GetParameter rely on the Equals and GetHashCode of whatever IParameterID
 * implementation is used as the key.
 */
using System.Collections.Generic;

using DriveManagerCtrl.Source;
using DriveManagerCtrl.Interfaces;

namespace DriveManagerCtrl
{
    public static class Guids
    {
        /// <summary>
        /// The alias constants below are bound to these values at compile time, so editing a GUID
        /// here also changes its alias.
        /// </summary>
        public const string P400P600PluginGUID = "3D09A7BD-E29A-4F55-8DF3-9BB7C978C847";
        public const string P400P600ExtensionPPGUID = "8EBA4BDB-1C6E-4F38-BD5A-E90E77AEDC16";

        /// <summary>
        /// Alias of <see cref="P400P600PluginGUID"/>.
        /// </summary>
        public const string DriveManagerPluginGUID = P400P600PluginGUID;

        /// <summary>
        /// Alias of <see cref="P400P600ExtensionPPGUID"/>.
        /// </summary>
        public const string ExtensionPP_GUID = P400P600ExtensionPPGUID;
    }

    public interface IDrive : System.IDisposable
    {
        DriveDescriptor DriveDescriptor { get; set; }

        DriveType DriveType { get; }

        /// <summary>
        /// All currently available parameters on drive
        /// </summary>
        Dictionary<Interfaces.IParameterID, Interfaces.IParameter> Parameters { get; }

        /// <summary>
        /// The order in which parameters are downloaded
        /// </summary>
        List<Interfaces.IParameterID> DownloadOrder { get; }

        Interfaces.IGroup AllParametersGroup { get; set; }

        event System.EventHandler ParameterChanged;

        Interfaces.IParameter GetParameter(Interfaces.IParameterID paramID);

        void SetParameterValue(Interfaces.IParameterID paramID, string value, bool triggerEvent = true);

        void ResetToDefault(Interfaces.IParameterID paramID);

        void ResetAllChangeableParameters();

        List<Interfaces.IParameter> GetStartUpListParametersInDownloadOrder();

        bool IsInStartUpList(Interfaces.IParameterID paramID);

        void AddToStartUpList(Interfaces.IParameterID paramID, bool triggerEvent = true);

        void RemoveFromStartUpList(Interfaces.IParameterID paramID);

        void BeginPolledBatch();

        void FlushPolledWrites();
    }
}
