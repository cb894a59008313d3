/*
 * Adapts one parsed parameter record to IStaticProps, turning boolean fields into 0/1 flags and
 * replacing fields equal to XmlNone.Value with neutral values: 0 for the integers and 1.0 for the
 * conversion factor.
 */
namespace DriveManagerCtrl.Source.P600Xml
{
    /// <summary>
    /// IStaticProps adapter for a parsed P600ParameterRecord.
    /// Exposes the record's fields through IStaticProps.
    /// </summary>
    internal sealed class XmlStaticProps : IStaticProps
    {
        private readonly P600ParameterRecord _rec;

        public XmlStaticProps(P600ParameterRecord record) => _rec = record;

        public int DataType => _rec.ParamType;
        public int Number => _rec.ParamNumber;
        public int IsShownInPcList => _rec.ShowInPC ? 1 : 0;
        public int IsStdBusReadOnly => _rec.ReadOnly ? 1 : 0;
        /// <summary>
        /// An array needs ArrayLen above 1: ArrayLen 1 gives IsArray 0 but ArrayLength 1, and
        /// XmlNone.Value gives 0 for both.
        /// </summary>
        public int IsArray => _rec.ArrayLen is XmlNone.Value or <= 1 ? 0 : 1;
        public int ArrayLength => _rec.ArrayLen != XmlNone.Value ? _rec.ArrayLen : 0;
        /// <summary>
        /// IsEnumerated is 1 only for a positive ChoiceCount other than XmlNone.Value: a count of 3
        /// gives 1, a count of 0 gives 0.
        /// </summary>
        public int IsEnumerated => _rec.ChoiceCount is XmlNone.Value or <= 0 ? 0 : 1;
        public int DisplayResolution => _rec.DisplayResolution != XmlNone.Value ? _rec.DisplayResolution : 0;
        public int DisplayFormat => _rec.DisplayFormat != XmlNone.Value ? _rec.DisplayFormat : 0;
        public double ConversionFactor => _rec.ConversionFactor != XmlNone.Value
                                              ? _rec.ConversionFactor
                                              : 1.0;
        public object DefaultValue => 0L; // Not used for ParamXml.
        public bool NotWhileRunning => _rec.NotWhileRunning;
        public int ComponentCount => _rec.ComponentCount != XmlNone.Value ? _rec.ComponentCount : 0;
        public string ComponentSeparator => _rec.ComponentSeparator ?? string.Empty;
    }
}
