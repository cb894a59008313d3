using System.Collections.Generic;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl.Source
{
    internal static class ParameterFactory
    {
        /// <summary>
        /// One parameter per index of an array record, or one with index 0xFFFF for a scalar. Each
        /// gets its own dynamic props, so a value set on one index stays on that index.
        /// </summary>
        public static Dictionary<IParameterID, IParameter> CreateP600XmlParameters(Drive drive, P600ParameterRecord record, DriveType driveType)
        {
            var parameters = new Dictionary<IParameterID, IParameter>(new ParameterIDEqualityComparer());
            var staticProps = new XmlStaticProps(record);
            ushort number = (ushort)record.ParamNumber;
            if (staticProps.IsArray != 0)
            {
                for (int index = 0; index < staticProps.ArrayLength; index++)
                {
                    var id = new ParameterID(number, (ushort)index);
                    parameters.Add(id, new DriveParameter(drive, id, staticProps, new XmlDynamicProps(record), !record.ReadOnly));
                }
            }
            else
            {
                var id = new ParameterID(number);
                parameters.Add(id, new DriveParameter(drive, id, staticProps, new XmlDynamicProps(record), !record.ReadOnly));
            }
            return parameters;
        }
    }
}
