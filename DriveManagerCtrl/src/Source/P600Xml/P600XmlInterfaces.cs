/*
 * IDynamicProps hands every result back through out parameters, and XmlDynamicProps implements it
 * over one P600ParameterRecord. IStaticProps exposes a parameter's fixed attributes, with yes/no
 * properties typed as int except NotWhileRunning. XmlNone.Value marks int fields that were never
 * supplied.
 */
using System.Collections;

namespace DriveManagerCtrl.Source.P600Xml
{
    /// <summary>
    /// Dynamic parameter properties; 'setup' is kept for signature compatibility.
    /// </summary>
    internal interface IDynamicProps
    {
        void GetName(out object name);
        void GetDisplayUnit(int setup, out object unit);
        void GetCurrentValue(int setup, int index, out object value);
        void GetStringCurrentValue(int setup, int index, out object value);
        void SetCurrentValue(int setup, int index, int value, out int retVal);
        void GetHelpText(out object helpText);
        void GetEnumeratedValuesList(int setup, int index, out IEnumerator choices);
        /// <summary>
        /// XmlDynamicProps writes 1 to isValid when value is a choice key and 0 otherwise, and it
        /// ignores setup and index.
        /// </summary>
        void IsValidValue(int setup, int index, int value, out int isValid);
        void GetMin(int setup, int index, out object value);
        void GetMax(int setup, int index, out object value);
    }

    /// <summary>
    /// Static parameter properties.
    /// </summary>
    internal interface IStaticProps
    {
        int DataType { get; }
        int Number { get; }
        int IsShownInPcList { get; }
        int IsStdBusReadOnly { get; }
        int IsArray { get; }
        int ArrayLength { get; }
        int IsEnumerated { get; }
        int DisplayResolution { get; }
        int DisplayFormat { get; }
        double ConversionFactor { get; }
        object DefaultValue { get; }
        bool NotWhileRunning { get; }
        int ComponentCount { get; }
        string ComponentSeparator { get; }
    }

    internal static class XmlNone
    {
        /// <summary>
        /// GetMin, GetMax, XmlDynamicProps and the record initialisers all test against this value,
        /// so a genuine -2 in the data reads as absent. XmlDynamicProps then reports that min or
        /// max as null.
        /// </summary>
        public const int Value = -2;
    }
}
