/*
 * Wraps one drive parameter. Type metadata comes from a static-properties object, and names,
 * limits and enumerations come from a dynamic-properties object. The current value comes from an
 * index-addressed storage, by default one backed by the dynamic properties with set ID 1. The
 * nested ParameterValue turns raw integers, packed times and IP words into display text and back,
 * keeping string-like values, the value of parameter number 1 and read-only polled values in its
 * own fields instead of storage. Values arrive three ways: the Value setter takes user text,
 * SetPolledValue takes polling results, and SetStartUpListValue takes hex byte text in the layout
 * Data produces. The parameter holds its Drive, and ParameterValue holds its parameter, only
 * through WeakReference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source.P600Xml;
using System.Net;
using System.Collections;
using System.Text.RegularExpressions;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Exposes a parameter's metadata as properties and forwards value reads and writes to
    /// ParamValue. Both constructors must assign _staticProp and _dynProp before building
    /// ParamValue, because the ParameterValue constructor reads them through this object.
    /// </summary>
    public class DriveParameter : IParameter
    {
        /// <summary>
        /// Held weakly, so this returns null once the Drive has been collected; IsP400CommandParam
        /// and the polling code in ParameterValue dereference it directly.
        /// </summary>
        public Drive Drive => (Drive)_drive.Target;
        public IParameterValue ParamValue { get; set; }
        public IParameterID ParameterID { get; }

        public bool IsWritable
        {
            get { return _isWritable; }
        }

        public bool IsReadOnly
        {
            get { return !_isWritable; }
        }
        public bool IsNotWhileRunning
        {
            get { return _isNotWhileRunning; }
        }

        /// <summary>
        /// Reflects whether SetPolledValue has recorded a polled value; false until then.
        /// </summary>
        public bool IsPolled
        {
            get { return ParamValue.IsPolled; }
        }

        /// <summary>
        /// Wraps dynProp in an XmlParamStorage, so values are read and written through the same
        /// dynamic properties that supply names and limits.
        /// </summary>
        internal DriveParameter(Drive drive, IParameterID paramID, IStaticProps staticProp, IDynamicProps dynProp, bool isWritable)
            : this(drive, paramID, staticProp, dynProp, isWritable, new XmlParamStorage(dynProp))
        {
        }

        /// <summary>
        /// Accepts any storage, which lets the value layer run against something other than the
        /// dynamic properties.
        /// </summary>
        internal DriveParameter(Drive drive, IParameterID paramID, IStaticProps staticProp, IDynamicProps dynProp, bool isWritable, IParamDLLValuesStorage paramDLLValuesStorage)
        {
            // Weak link, so this parameter does not keep its drive alive.
            _drive = new WeakReference(drive);
            this.ParameterID = paramID;
            _staticProp = staticProp;
            _dynProp = dynProp;
            _isWritable = isWritable;
            // Runs after the fields above on purpose: the ParameterValue constructor reads
            // DataType, _staticProp and the current storage value, and captures the default value
            // at this moment.
            ParamValue = new ParameterValue(this, paramDLLValuesStorage);
            _isNotWhileRunning = GetNotWhileRunningValue();
        }  
        
        /// <summary>
        /// True for the types whose value sits in storage as a plain int read by
        /// GetNumericDllValue; HasDefaultValue and the fallback in SetPolledValue use this test.
        /// BIT_SEQUENCE is included here but not in IsPolledDllWriteType, and
        /// TIME_DIFFERENCE_WITH_DATE_INDICATION is the other way round.
        /// </summary>
        public bool IsNumericDllParam()
        {
            switch (_staticProp.DataType)
            {
                case (int)DataType.INTEGER8:
                case (int)DataType.INTEGER16:
                case (int)DataType.INTEGER32:
                case (int)DataType.UNSIGNED8:
                case (int)DataType.UNSIGNED16:
                case (int)DataType.UNSIGNED32:
                case (int)DataType.BIT_SEQUENCE:
                case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                  return true; 
                default:
                  return false; 
            }
        }

        private bool GetNotWhileRunningValue()
        {
            return _staticProp.NotWhileRunning;
        }

        /// <summary>
        /// Tests Number, not Index. Parameter 1 gets separate handling throughout ParameterValue:
        /// its value lives in _languageValue and never goes through the storage.
        /// </summary>
        private bool IsLanguageParameter()
        {
            return (this.ParameterID.Number == 1);
        }
        public string Name
        {
            get
            {
                // Name and HelpText ask the dynamic properties on every read; nothing is cached.
                _dynProp.GetName(out object val);
                return val.ToString();
            }
        }

        /// <summary>
        /// Queried with set ID 1 for name, unit, help text, limits, enumeration lists and validity
        /// checks; it also backs the default XmlParamStorage.
        /// </summary>
        internal IDynamicProps _dynProp;
        /// <summary>
        /// Fixed type information: data type code, display format and resolution, conversion
        /// factor, default value and the not-while-running flag.
        /// </summary>
        internal IStaticProps _staticProp;
        /// <summary>
        /// Fixed at construction. IsWritable and IsReadOnly both derive from it, and it decides
        /// whether a polled value goes to _readOnlyParameterValue instead of storage.
        /// </summary>
        private readonly bool _isWritable;
        /// <summary>
        /// Copied once from _staticProp in the constructor.
        /// </summary>
        private readonly bool _isNotWhileRunning;
        private WeakReference _drive;

        public DataType DataType
        {
            // The raw type code cast to the enum; a code with no matching member still casts and
            // falls into the default branches of the switches below.
            get { return (DataType) _staticProp.DataType; }
        }

        public bool IsP400CommandParam
        {
            // Needs a live Drive. Both the drive family and the command-parameter table decide the
            // result. Such parameters keep polled values as read-only objects and are excluded
            // from the start-up list.
            get { return (this.Drive.DriveDescriptor.Family == DriveFamily.P400 && CommandParameter.IsCommandParameter(this.ParameterID.Number)); }
        }

        public string DataTypeAsString
        {
            get
            {
                DataType dataType = (DataType) _staticProp.DataType;

                switch (dataType)
                {                               
                    case DataType.VISIBLE_STRING:    
                        return "VISIBLE_STRING";
                    case DataType.INTEGER8:
                        return "INTEGER8";
                    case DataType.INTEGER16:
                        return "INTEGER16";                       
                    case DataType.INTEGER32:
                        return "INTEGER32";                       
                    case DataType.UNSIGNED8:
                        return "UNSIGNED8";                       
                    case DataType.UNSIGNED16:
                        return "UNSIGNED16";                       
                    case DataType.UNSIGNED32:
                        return "UNSIGNED32";
                    case DataType.BYTE_STRING:
                        return "BYTE_STRING";
                    case DataType.TIMEOFDAY:
                        return "TIMEOFDAY";
                    case DataType.NORM_VALUE_N2:
                        return "NORM_VALUE_N2";                       
                    case DataType.BIT_SEQUENCE:
                        return "BIT_SEQUENCE";
                    case DataType.TIMEOFDAY_WITHOUT_DATE:
                        return "TIMEOFDAY_WITHOUT_DATE";
                    case DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                        return "TIME_DIFFERENCE_WITH_DATE_INDICATION";
                    case DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        return "TIME_DIFFERENCE_WITHOUT_DATE_INDICATION";
                    default:
                        // Codes outside the listed members come back as their decimal number text.
                        return _staticProp.DataType.ToString();
                }
            }
        }
        
        /// <summary>
        /// Lists the types the value formatting handles. BYTE_STRING counts only when its
        /// ByteStringProperties describes an IP address; that object is created in the
        /// ParameterValue constructor for BYTE_STRING parameters only.
        /// </summary>
        public bool IsImplemented
        {
            get
            {
                DataType dataType = (DataType)_staticProp.DataType;

                switch (dataType)
                {
                    case DataType.INTEGER8:
                    case DataType.INTEGER16:
                    case DataType.INTEGER32:
                    case DataType.UNSIGNED8:
                    case DataType.UNSIGNED16:
                    case DataType.UNSIGNED32:
                    case DataType.VISIBLE_STRING:
                    case DataType.TIMEOFDAY:
                    case DataType.NORM_VALUE_N2:
                    case DataType.BIT_SEQUENCE:
                    case DataType.TIMEOFDAY_WITHOUT_DATE:
                    case DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                    case DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        return true;
                    case DataType.BYTE_STRING:
                        return ParamValue.ByteStringProperties.IsIpAddress();
                    default:
                        return false;
                }
            }
        }

        public bool IsSupportedByStartUpList
        {
            get 
            {
                // P400 command parameters are refused before the type is looked at.
                if (IsP400CommandParam)
                {
                    return false;
                }
                DataType dataType = (DataType)_staticProp.DataType;
                // The accepted types are VISIBLE_STRING, the six integer types and the two time
                // types without date, the same set that SetStartUpListValue parses and Data
                // serializes.
                switch (dataType)
                {
                    case DataType.INTEGER8:
                    case DataType.INTEGER16:
                    case DataType.INTEGER32:
                    case DataType.UNSIGNED8:
                    case DataType.UNSIGNED16:
                    case DataType.UNSIGNED32:
                    case DataType.VISIBLE_STRING:
                    case DataType.TIMEOFDAY_WITHOUT_DATE:
                    case DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        return true;
                    case DataType.BYTE_STRING:
                    case DataType.NORM_VALUE_N2:                                            
                    case DataType.BIT_SEQUENCE:
                    case DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                        return false;
                    case DataType.TIMEOFDAY:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public string Unit
        {
            get
            {
                // Unit text comes from display set 1.
                int setID = 1;
                _dynProp.GetDisplayUnit(setID, out object value);
                return value.ToString();
            }
        }

        public InitCmd InitCmd
        {
            get
            {
                // The first argument is Number offset by 8192, and the second is Index + 1 for
                // arrays and 0 otherwise, so 0 appears only for non-array parameters. Parameter 5
                // at array index 2 gives InitCmd(8197, 3), and scalar parameter 5 gives
                // InitCmd(8197, 0).
                return new InitCmd(
                    ParameterID.Number + 8192,
                    ParameterID.IsArray() ? ParameterID.Index + 1 : 0);
            }
        }

        public bool IsEnumerated
        {
            // The static property is an int flag; any nonzero value means enumerated.
            get { return (_staticProp.IsEnumerated != 0); }
        }

        public bool HasDefaultValue
        {
            get { return ParamValue.HasDefaultValue; }
        }

        public string Value
        {
            get { return ParamValue.Value; }
            set { ParamValue.Value = value; }
        }

        public string PolledValue
        {
            get { return ParamValue.PolledValue; }
        }
        
        public string DefaultValue
        {
            get { return ParamValue.DefaultValue; }
        }

        public string HelpText
        {
            get
            {
                _dynProp.GetHelpText(out object val);
                return val.ToString();
            }
        }

        /// <summary>
        /// Empty for non-enumerated parameters. Each raw entry is parsed by Choice.CreateChoice and
        /// kept only when IsValidValue for set 1 reports a nonzero result for its number, so
        /// entries the dynamic properties reject drop out; the kept ones stay in list order as
        /// Choice.ToString text.
        /// </summary>
        public List<string> GetChoices()
        {
            var choices = new List<string>();

            int setID = 1;
            if (IsEnumerated)
            {
                _dynProp.GetEnumeratedValuesList(setID, ParameterID.Index, out IEnumerator vals);
                while (vals.MoveNext())
                {
                    Choice choice = Choice.CreateChoice(vals.Current.ToString());
                    _dynProp.IsValidValue(setID, ParameterID.Index, choice.Number, out int result);
                    if (result != 0)
                    {
                        choices.Add(choice.ToString());
                    }
                }

            }
            return choices;
        }

        /// <summary>
        /// Normalizes user text to the parameter's precision by going through the raw scale.
        /// Returns false and leaves text untouched when the text is not a number in the current
        /// culture.
        /// </summary>
        public bool FormatValue(ref string text)
        {
            double value;
            if (double.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                // The int cast truncates toward zero. With resolution 2, "3.14159" becomes 314 and
                // then "3.14", and "1.999" becomes 199 and then "1.99".
                value = value * Math.Pow(10, _staticProp.DisplayResolution);
                text = ParamValue.GetValueWithPrecision((int)value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Storage addressed by the parameter's array Index. ParameterValue reads numeric values
        /// through getCurrentValue and strings through getStringCurrentValue, and treats the bool
        /// from setCurrentValue as success.
        /// </summary>
        public interface IParamDLLValuesStorage
        {
          object getStringCurrentValue(int index);
          object getCurrentValue(int index);
          bool setCurrentValue(int index, object value);
        }

        /// <summary>
        /// Forwards each call to the dynamic properties with the fixed set ID in _setup.
        /// </summary>
        public sealed class XmlParamStorage : IParamDLLValuesStorage
        {
            internal XmlParamStorage(IDynamicProps dynProp)
            {
                _dynProp = dynProp;
            }

            object IParamDLLValuesStorage.getCurrentValue(int index)
            {
                // Both reads pass _setup (1) together with the index they were given.
                _dynProp.GetCurrentValue(_setup, index, out object val);
                return val;
            }

            object IParamDLLValuesStorage.getStringCurrentValue(int index)
            {
                _dynProp.GetStringCurrentValue(_setup, index, out object val);
                return val;
            }

            bool IParamDLLValuesStorage.setCurrentValue(int index, object value)
            {
                // The value must be a boxed int, because unboxing anything else throws
                // InvalidCastException. A nonzero result from SetCurrentValue counts as success.
                _dynProp.SetCurrentValue(_setup, index, (int) value, out int result);
                return result != 0;
            }

            private readonly IDynamicProps _dynProp;
            private readonly int _setup = 1;
        }

        /// <summary>
        /// Holds per-parameter value state: cached strings, the value of parameter 1, the last
        /// polled value and the read-only polled value. Converts between raw storage integers and
        /// display text for each DataType.
        /// </summary>
        public class ParameterValue : IParameterValue
        {
            public ParameterValue(DriveParameter parameter, IParamDLLValuesStorage paramDLLValuesStorage)
            {
                _parameter = new WeakReference(parameter);
                _paramDLLValuesStorage = paramDLLValuesStorage;

                // TIMEOFDAY defaults come from the static default, read as seconds since 1 Jan
                // 1970 UTC and shown in local time. Every other type takes its current Value as
                // the default; for parameter 1 of an integer type that is the formatting of 0,
                // since _languageValue is still 0.
                if (this.Parameter.DataType == DataType.TIMEOFDAY)
                {               
                    DateTime date = CTimeToDate(Convert.ToInt64(this.Parameter._staticProp.DefaultValue));
                    this.DefaultValue = date.ToString("dd-MM-yyyy HH\\:mm\\:ss");
                }
                else
                {
                    this.DefaultValue = this.Value;
                }

                // Captures the raw storage value now; HasDefaultValue later compares against it.
                if (this.Parameter.IsNumericDllParam())
                {
                    this._numericDefaultDllValue = this.GetNumericDllValue();
                }

                // Only BYTE_STRING parameters get ByteStringProperties; for the others it stays
                // null.
                if (this.Parameter.DataType == DataType.BYTE_STRING)
                {
                    this.ByteStringProperties = ByteStringProperties.Create(this.Parameter._staticProp);
                }
                
            }

            protected IParamDLLValuesStorage _paramDLLValuesStorage { get; set; }
            public ByteStringProperties ByteStringProperties { get; set; }

            /// <summary>
            /// Null once the owning DriveParameter is collected; the instance members below
            /// dereference it without checking.
            /// </summary>
            private DriveParameter Parameter
            {
                get { return (DriveParameter)_parameter.Target; }
            }

            public bool IsPolled
            {
                get { return _isPolled; }
            }

            /// <summary>
            /// Shown by PolledValue until a poll has been recorded.
            /// </summary>
            public static string InvalidPolledValue { get; } = "????????";

            /// <summary>
            /// Types whose polled value is first offered to Drive.HandlePolledWrite as a raw int.
            /// </summary>
            private bool IsPolledDllWriteType()
            {
                switch (this.Parameter._staticProp.DataType)
                {
                    case (int)DataType.INTEGER8:
                    case (int)DataType.INTEGER16:
                    case (int)DataType.INTEGER32:
                    case (int)DataType.UNSIGNED8:
                    case (int)DataType.UNSIGNED16:
                    case (int)DataType.UNSIGNED32:
                    case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                    case (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                    case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        return true;
                    default:
                        return false;
                }
            }

            public string Value
            {
                get
                {
                    // A read-only parameter with a polled value shows that value, formatted from
                    // its raw form. Writable parameters, and read-only ones not yet polled, read
                    // from storage instead.
                    if (!this.Parameter.IsWritable && _readOnlyParameterValue != null)
                    {
                        switch (this.Parameter._staticProp.DataType)
                        {
                            case (int)DataType.VISIBLE_STRING:
                                return (string)_readOnlyParameterValue;
                            case (int)DataType.INTEGER8:
                            case (int)DataType.INTEGER16:
                            case (int)DataType.INTEGER32:
                            case (int)DataType.UNSIGNED8:
                            case (int)DataType.UNSIGNED16:
                            case (int)DataType.UNSIGNED32:
                                if (this.Parameter.IsEnumerated)
                                {
                                    return this.GetFormattedEnumValue(_readOnlyParameterValue);
                                }
                                else
                                {
                                    return GetValueByDisplayFormat(_readOnlyParameterValue);
                                }
                            case (int)DataType.BYTE_STRING:
                                // Expects a boxed uint; anything else shows "x.x.x.x".
                                return GetIPAddress(_readOnlyParameterValue);
                            case (int)DataType.TIMEOFDAY:
                                // Convert.ToInt64 turns the value into a long so that
                                // GetTimeOfDay, which accepts only long, decodes it.
                                return GetTimeOfDay(Convert.ToInt64(_readOnlyParameterValue));
                            case (int)DataType.NORM_VALUE_N2:                                
                                return GetNormN2ParamValue(_readOnlyParameterValue);
                            case (int)DataType.BIT_SEQUENCE:
                                return GetValueByDisplayFormat(_readOnlyParameterValue);                               
                            case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                                return GetTimeOfDayWithoutDateFromMilliSeconds(Convert.ToInt64(_readOnlyParameterValue));
                            case (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                                return GetTimeDiffWithDate(Convert.ToInt64(_readOnlyParameterValue));
                            case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                                return GetTimeDiffWithoutDate(Convert.ToInt64(_readOnlyParameterValue));

                            default:
                                return _readOnlyParameterValue.ToString();
                        }
                    }
                    else
                    {
                        switch (this.Parameter._staticProp.DataType)
                        {
                            case (int)DataType.VISIBLE_STRING:                                
                                // Read from storage once and then served from _valueAsString.
                                // Later storage changes are not seen until the setter or a polled
                                // string replaces the cache.
                                if (_valueAsString == null)
                                {
                                    object valObj = _paramDLLValuesStorage.getStringCurrentValue(this.Parameter.ParameterID.Index);
                                    _valueAsString = valObj.ToString();
                                }
                                return _valueAsString;

                            case (int)DataType.INTEGER8:
                            case (int)DataType.INTEGER16:
                            case (int)DataType.INTEGER32:
                            case (int)DataType.UNSIGNED8:
                            case (int)DataType.UNSIGNED16:
                            case (int)DataType.UNSIGNED32:                             
                                object val;                                

                                // Parameter 1 reads the field written by the setter and by
                                // SetPolledValueImpl, not storage.
                                if (Parameter.IsLanguageParameter())
                                {
                                    val = _languageValue;
                                }
                                else
                                {
                             
                                    val = GetNumericDllValue();
                              
                                }
                              
                                if (this.Parameter.IsEnumerated)
                                {
                                    return this.GetFormattedEnumValue(val);
                                }
                                else
                                {                                    
                                    return GetValueByDisplayFormat(val);
                                }

                            case (int)DataType.BYTE_STRING:
                                // Normalized through IPAddress.Parse; text that is not an address
                                // throws FormatException here.
                                if (_valueAsString == null)
                                {
                                    object valObj = _paramDLLValuesStorage.getStringCurrentValue(this.Parameter.ParameterID.Index);
                                    _valueAsString = ReformatIPAddress(valObj.ToString());
                                }
                                return _valueAsString;
                            // TIMEOFDAY and NORM_VALUE_N2 never read storage. Until the setter or
                            // a poll supplies text, they show the encoding of 0: "01-01-1984
                            // 00:00:00", or 0 with DisplayResolution decimals.
                            case (int)DataType.TIMEOFDAY:
                                if (_valueAsString == null)
                                {
                                    _valueAsString = GetTimeOfDay(0L);
                                }
                                return _valueAsString;
                            case (int)DataType.NORM_VALUE_N2:
                                if (_valueAsString == null)
                                {
                                    _valueAsString = GetNormN2ParamValue(0);
                                }
                                return _valueAsString;

                            case (int)DataType.TIMEOFDAY_WITHOUT_DATE:                            
                                // The int from storage is milliseconds and the text keeps hours,
                                // minutes and seconds; 3723000 shows "01:02:03".
                                return GetTimeOfDayWithoutDateFromMilliSeconds(GetNumericDllValue());

                            case (int)DataType.BIT_SEQUENCE:
                                return this.GetValueByDisplayFormat(this.GetNumericDllValue());

                            case (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                                return GetTimeDiffWithDate(GetNumericDllValue());

                            case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                                return GetTimeDiffWithoutDate(GetNumericDllValue());

                            default:
                                return "TODO";
                        }
                    }
                }
                // Only the six integer types and the two date-less time types reach storage here.
                // Strings, TIMEOFDAY and NORM_VALUE_N2 only replace the cached _valueAsString, and
                // parameter 1 only replaces _languageValue.
                set
                {
                    if (Parameter.IsLanguageParameter())
                    {
                        // On this path a FormatException from GetRawIntValue is not caught and
                        // reaches the caller.
                        _languageValue = GetRawIntValue(value);                        
                    }
                    else
                    {
                        switch (this.Parameter._staticProp.DataType)
                        {
                            case (int)DataType.VISIBLE_STRING:                            
                            case (int)DataType.BYTE_STRING:
                                _valueAsString = value;                            
                                break;
                            case (int)DataType.INTEGER8:
                            case (int)DataType.INTEGER16:
                            case (int)DataType.INTEGER32:
                            case (int)DataType.UNSIGNED8:
                            case (int)DataType.UNSIGNED16:
                            case (int)DataType.UNSIGNED32:
                                // Parse failures are logged and leave the stored value as it was.
                                try
                                {
                                    int val = GetRawIntValue(value);
                                    _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, val);
                                }
                                catch (FormatException ex)
                                {
                                    FileLogger.Log.Error(ex.Message);
                                }
                                break;
                            case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                                {
                                    object intValue;
                                    // Expects "hh:mm:ss", and text that does not match is dropped
                                    // without a log entry. "01:02:03" stores 3723000.
                                    if (GetTimeOfDayWithoutDateFromMilliSecondsValue(value, out intValue))
                                    {
                                        _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, (int)intValue);
                                    }
                                }
                                break;
                            case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                                {
                                    object intValue;
                                    // Expects the "hhh:mm:ss:mmm" text GetTimeDiffWithoutDate
                                    // produces; "025:01:01:001" stores 90061001.
                                    if (GetTimeDiffWithoutDateIntValue(value, out intValue))
                                    {
                                        _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, (int)intValue);
                                    }
                                }
                                break;
                            case (int)DataType.TIMEOFDAY:
                                {
                                    _valueAsString = value;
                                }
                                break;
                            case (int)DataType.NORM_VALUE_N2:                                
                                _valueAsString = value;
                                break;

                            case (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                                throw new System.NotImplementedException("set value: TIME_DIFFERENCE_WITH_DATE_INDICATION");

                            case (int)DataType.BIT_SEQUENCE:
                            default:
                                                            
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns false for null. Only start-up drives (not online) record the polled value
            /// and mark themselves polled; for other drives both stay unchanged here.
            /// </summary>
            public bool SetPolledValue(object value)
            {
                // This should only be done for non-server drives,
                // since for server drives all the properties
                // are updated by core during the next poll.
                if (Parameter.Drive.DriveType == DriveType.Startup)
                {                                      
                    _polledValue = value;
                    _isPolled = true;
                }
                // A null value returns false here, after the start-up branch has already recorded
                // it.
                if (value != null)
                {
                    bool isSetPolledValueSuccess = SetPolledValueImpl(value);
                    // A failed write of a numeric type still counts as success when storage
                    // already holds the recorded polled value. A BIT_SEQUENCE poll, which
                    // SetPolledValueImpl does not write, therefore returns true if storage
                    // matches. _polledValue is assigned only in the start-up branch above; when it
                    // holds neither an int nor a long, the write result stands.
                    if (!isSetPolledValueSuccess && Parameter.IsNumericDllParam())
                    {
                        if (_polledValue is int)
                        {
                            return (GetNumericDllValue() == (int)_polledValue);
                        }
                        else if (_polledValue is long)
                        {
                            return (GetNumericDllValue() == (long)(_polledValue));
                        }
                    }
                    return isSetPolledValueSuccess;
                }
                return false;
            }  

            /// <summary>
            /// Returns whether the polled value was taken. Read-only and P400 command parameters
            /// only keep the raw object in _readOnlyParameterValue, which the Value getter formats;
            /// nothing is written to storage for them.
            /// </summary>
            private bool SetPolledValueImpl(object value)
            {
                if (!Parameter.IsWritable || Parameter.IsP400CommandParam)
                {
                    _readOnlyParameterValue = value;
                    return true;
                }
                // For the types in IsPolledDllWriteType the drive gets the first chance, and when
                // HandlePolledWrite returns true the storage write below is skipped. The value
                // must convert through TryGetPolledRaw, and parameter 1 is excluded.
                if (!Parameter.IsLanguageParameter() && IsPolledDllWriteType()
                    && TryGetPolledRaw(value, out int rawValue)
                    && Parameter.Drive.HandlePolledWrite(Parameter.ParameterID, rawValue))
                {
                    return true;
                }

                // The unboxing casts below need the exact boxed type. An INTEGER16 poll delivered
                // as a boxed short throws InvalidCastException, which the catch logs before
                // returning false.
                try
                {
                    if (Parameter.IsLanguageParameter())
                    {
                        // Parameter 1 accepts only a boxed int; it is kept in the field and not
                        // written to storage.
                        _languageValue = (int)value;
                        return true;
                    }

                    switch (this.Parameter._staticProp.DataType)
                    {
                        case (int)DataType.VISIBLE_STRING:
                            // Goes through the Value setter, which for VISIBLE_STRING only
                            // replaces the cached text.
                            Value = value.ToString();
                            return true;

                        case (int)DataType.INTEGER8:
                            {
                                int intVal = (int)value;                                
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        case (int)DataType.INTEGER16:
                            {
                                int intVal = (int)value;
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        case (int)DataType.INTEGER32:
                            {
                                int intVal = (int)value;
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        case (int)DataType.UNSIGNED8:
                            {
                                int intVal = (int)value;
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        case (int)DataType.UNSIGNED16:
                            {
                                int intVal = (int)value;
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        case (int)DataType.UNSIGNED32:
                            {   
                                // UNSIGNED32 may arrive as int or long. A long is narrowed to int,
                                // so 4294967295 stores -1 in the default unchecked context.
                                int intVal = (value.GetType() == typeof(int)) ? (int)value : (int)((long)value);
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }

                        case (int)DataType.BYTE_STRING:
                            {
                                if (value is uint ipAddress)
                                {
                                    Value = new IPAddress(BitConverter.GetBytes(ipAddress)).ToString();
                                    return true;
                                }
                                return false;
                            }
                        case (int)DataType.TIMEOFDAY:
                            {
                                // TIMEOFDAY and NORM_VALUE_N2 polls end up as display text in the
                                // cache, not in storage.
                                Value = GetTimeOfDay(Convert.ToInt64(value));
                                return true;
                            }
                        case (int)DataType.NORM_VALUE_N2:
                            {
                                Value = GetNormN2ParamValue(value);
                                return true;
                            }
                        case (int)DataType.BIT_SEQUENCE:
                            break;
                        case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                        case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        case (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION:
                            {
                                // Same int-or-long rule as UNSIGNED32; the value is milliseconds
                                // or a packed day/millisecond word, written as is.
                                int intVal = (value.GetType() == typeof(int)) ? (int)value : (int)((long)value);
                                return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);
                            }
                        default:
                            break;
                    }

                }
                catch (Exception ex)
                {
                    FileLogger.Log.Error("set VISIBLE_STRING: " + ex.ToString());
                }

                return false;
            }

            /// <summary>
            /// Accepts the boxed integral types listed. long and uint are narrowed, so uint
            /// 0xFFFFFFFF gives -1. Strings, floating values and null give false with raw set to 0.
            /// </summary>
            private static bool TryGetPolledRaw(object value, out int raw)
            {
                switch (value)
                {
                    case int i:
                        raw = i;
                        return true;
                    case long l:
                        raw = (int)l;
                        return true;
                    case uint u:
                        raw = (int)u;
                        return true;
                    case short s:
                        raw = s;
                        return true;
                    case ushort us:
                        raw = us;
                        return true;
                    case byte b:
                        raw = b;
                        return true;
                    case sbyte sb:
                        raw = sb;
                        return true;
                    default:
                        raw = 0;
                        return false;
                }
            }

            /// <summary>
            /// Parses a start-up list entry of hex digits in the byte order Data writes. Multi-byte
            /// values are parsed as a number and then have their bytes reversed. On a little-endian
            /// machine, INTEGER16 "3412" parses as 0x3412 and becomes 0x1234 (4660), which Data
            /// writes back as "3412". Returns the storage write result, or false for types it does
            /// not handle; malformed hex throws FormatException from Convert.
            /// </summary>
            public bool SetStartUpListValue(string value)
            {
                if (Parameter.IsLanguageParameter())
                {
                    // Plain hex with no reversal, since Data writes one byte for this parameter;
                    // "02" gives 2.
                    _languageValue = Convert.ToInt32(value, 16);
                    return true;
                }
                switch (this.Parameter._staticProp.DataType)
                {
                    case (int)DataType.VISIBLE_STRING:
                        // The text is hex byte pairs, so "4142" gives "AB"; the Value setter then
                        // only updates the cached string.
                        Value = HexStringToString(value);
                        return true;

                    // A single byte has no order to undo, so INTEGER8 and UNSIGNED8 skip the
                    // reversal. INTEGER8 is sign-extended: "FF" gives -1, as Data writes it.
                    case (int)DataType.INTEGER8:
                        int intVal = Convert.ToSByte(value, 16);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, intVal);                        

                    case (int)DataType.INTEGER16:
                         var int16Bytes = BitConverter.GetBytes(Convert.ToInt16(value, 16));
                        Array.Reverse(int16Bytes);
                        int int16val = BitConverter.ToInt16(int16Bytes, 0);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, int16val);                        

                    case (int)DataType.INTEGER32:
                        int int32Val = Convert.ToInt32(value, 16);
                        var int32Bytes = BitConverter.GetBytes(int32Val);
                        Array.Reverse(int32Bytes);
                        int32Val = BitConverter.ToInt32(int32Bytes, 0);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, int32Val);
                        

                    case (int)DataType.UNSIGNED8:
                        // No sign extension for UNSIGNED8: "FF" gives 255.
                        int uint8Val = (int)Convert.ToUInt32(value, 16);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, uint8Val);
                        
                    case (int)DataType.UNSIGNED16:
                        var uint16Bytes = BitConverter.GetBytes(Convert.ToUInt16(value, 16));
                        Array.Reverse(uint16Bytes);
                        // BitConverter.ToUInt16 keeps UNSIGNED16 non-negative: "FFFF" gives 65535.
                        int uint16val = BitConverter.ToUInt16(uint16Bytes, 0);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, uint16val);
                        

                    case (int)DataType.UNSIGNED32:
                    case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                    case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                        // The time types share the UNSIGNED32 layout. On a little-endian machine
                        // "F8CE3800" parses as 0xF8CE3800, and reversing gives 0x0038CEF8, which
                        // is 3723000 ms and shows as "01:02:03".
                        var uint32Bytes = BitConverter.GetBytes(Convert.ToUInt32(value, 16));
                        Array.Reverse(uint32Bytes);
                        int uint32Val = (int)BitConverter.ToUInt32(uint32Bytes, 0);
                        return _paramDLLValuesStorage.setCurrentValue(this.Parameter.ParameterID.Index, uint32Val);
                        

                    default:
                        return false;
                }
            }

            /// <summary>
            /// Turns display text into the raw integer the drive stores. Hex display accepts a
            /// "hex" suffix, and whitespace before the suffix is ignored, so "00 FF hex" gives 255
            /// and "FFFFFFFF hex" gives -1. Text that fails the hex parse falls through to the
            /// later branches. Decimal text is scaled by 10^DisplayResolution: "12.5" with
            /// resolution 1 gives 125. Convert.ToInt32 rounds half to even. An overflow clamps to
            /// int.MinValue or int.MaxValue by its sign. Text that is not a number throws
            /// FormatException from double.Parse.
            /// </summary>
            public int GetRawIntValue(string value)
            {
                if (HasHexFormat() && value.EndsWith(HexSuffix) &&
                    uint.TryParse(
                        string.Concat(value.Substring(0, (value.Length - HexSuffix.Length))
                            .Where(c => !char.IsWhiteSpace(c))),
                        NumberStyles.HexNumber,
                        CultureInfo.CurrentCulture, out uint uintValue))
                    return (int)uintValue;

                // Enumerated parameters take their raw value from the choice text through
                // Choice.GetRawValue.
                if (Parameter.IsEnumerated)
                {
                    return Choice.GetRawValue(value);
                }

                // For TIMEOFDAY_WITHOUT_DATE, "hh:mm:ss" text becomes milliseconds ("01:02:03"
                // gives 3723000); other text falls through to the decimal parse.
                if (Parameter.DataType == DataType.TIMEOFDAY_WITHOUT_DATE && 
                    GetTimeOfDayWithoutDateFromMilliSecondsValue(value, out object retValue))
                {
                    return (int)retValue;
                }
                double newValue = double.Parse(value)
                                  * Math.Pow(10, Parameter._staticProp.DisplayResolution);
                try
                {
                    return Convert.ToInt32(newValue);
                }
                catch (OverflowException)
                {
                    return newValue < 0 ? int.MinValue : int.MaxValue;
                }
            }

            public object GetRawValue(string value)
            {
                throw new NotImplementedException("This method is not supported in this class.");
            }

            /// <summary>
            /// Serializes the current value as uppercase hex digits with no separators, the layout
            /// SetStartUpListValue reads back.
            /// </summary>
            public string Data
            {
                get
                {
                    if (Parameter.IsLanguageParameter())
                    {
                        // Parameter 1 writes only its low byte: 258 gives "02".
                        byte[] bytes = BitConverter.GetBytes((ushort)(byte)_languageValue);
                        return $"{bytes[0]:X2}";
                    }

                    switch (this.Parameter._staticProp.DataType)
                    {
                        case (int)DataType.VISIBLE_STRING:                                                        
                            if (_valueAsString == null)
                            {
                                object valObj = _paramDLLValuesStorage.getStringCurrentValue(this.Parameter.ParameterID.Index);
                                _valueAsString = valObj.ToString();
                            }
                            // Characters outside ASCII become '?' (3F) through Encoding.ASCII;
                            // "AB" gives "4142".
                            return ByteArrayToString(Encoding.ASCII.GetBytes(_valueAsString));
                        case (int)DataType.INTEGER8:
                            {                                
                                // The sbyte cast keeps the low byte of the stored int, so 200
                                // gives "C8".
                                var bytes = BitConverter.GetBytes((short)(sbyte)GetNumericDllValue());
                                return $"{bytes[0]:X2}";
                            }                           
                        case (int)DataType.INTEGER16:                                                                                                          
                            // BitConverter uses the machine byte order, so on a little-endian
                            // machine 4660 gives "3412", low byte first.
                            return ByteArrayToString(BitConverter.GetBytes((short)GetNumericDllValue()));
                        case (int)DataType.INTEGER32:                            
                            return ByteArrayToString(BitConverter.GetBytes(GetNumericDllValue()));
                        case (int)DataType.UNSIGNED8:
                            {                                
                                var bytes = BitConverter.GetBytes((ushort)(byte)GetNumericDllValue());
                                return $"{bytes[0]:X2}";
                            }
                        case (int)DataType.UNSIGNED16:
                            // The short cast leaves the two bytes unchanged, so 65535 still gives
                            // "FFFF".
                            return ByteArrayToString(BitConverter.GetBytes((short)GetNumericDllValue()));
                        case (int)DataType.UNSIGNED32:
                        case (int)DataType.TIMEOFDAY_WITHOUT_DATE:
                        case (int)DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION:
                            // On a little-endian machine 3723000 ms gives "F8CE3800".
                            return ByteArrayToString(BitConverter.GetBytes((uint)GetNumericDllValue()));
                        default:
                            return "BA BE";
                    }
                }
            }

            public int MinValueAsInt
            {
                get
                {
                    int setID = 1;
                    // A null from the dynamic properties becomes 0; any boxed type other than int
                    // throws on the unboxing cast.
                    Parameter._dynProp.GetMin(setID, Parameter.ParameterID.Index, out object minVal);
                    if (minVal == null)
                    {
                        return 0;
                    }
                    return (int)minVal;
                }
            }
            /// <summary>
            /// Sets the binary and hex widths in GetValueByDisplayFormat. A null maximum becomes 0,
            /// which gives a one-digit binary width and eight hex digits.
            /// </summary>
            public int MaxValueAsInt
            {
                get
                {
                    int setID = 1;
                    Parameter._dynProp.GetMax(setID, Parameter.ParameterID.Index, out object maxVal);
                    if (maxVal == null)
                    {
                        return 0;
                    }
                    if (Parameter.DataType == DataType.VISIBLE_STRING && (int)maxVal == 0)
                    {
                        // Work around for properties without maxVal set
                        return 25; 
                    }
                    return (int)maxVal;
                }
            }

            public int DisplayResolution
            {
                get { return Parameter._staticProp.DisplayResolution; }
            }
            public string MinValue
            {
                get 
                {
                    // The same raw minimum is rendered by type, so a TIMEOFDAY_WITHOUT_DATE
                    // minimum of 0 shows "00:00:00".
                    if (Parameter.DataType == DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION)
                        return GetTimeDiffWithoutDate(MinValueAsInt);
                    else if (Parameter.DataType == DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION)
                        return GetTimeDiffWithDate(MinValueAsInt);
                    else if (Parameter.DataType == DataType.NORM_VALUE_N2)
                        return GetNormN2ParamValue(MinValueAsInt);
                    else if (Parameter.DataType == DataType.TIMEOFDAY_WITHOUT_DATE)
                        return GetTimeOfDayWithoutDateFromMilliSeconds(MinValueAsInt);
                    else
                        return GetValueByDisplayFormat(MinValueAsInt);
                }
            }

            public string MaxValue
            {
                get 
                {
                    // Mirrors MinValue for the maximum: in decimal format, resolution 1 and
                    // maximum 1000 show "100.0".
                    if (Parameter.DataType == DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION)
                        return GetTimeDiffWithoutDate(MaxValueAsInt);
                    else if (Parameter.DataType == DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION)
                        return GetTimeDiffWithDate(MaxValueAsInt);
                    else if (Parameter.DataType == DataType.NORM_VALUE_N2)
                        return GetNormN2ParamValue(MaxValueAsInt);
                    else if (Parameter.DataType == DataType.TIMEOFDAY_WITHOUT_DATE)
                        return GetTimeOfDayWithoutDateFromMilliSeconds(MaxValueAsInt);
                    else
                        return GetValueByDisplayFormat(MaxValueAsInt);
                }
            }

            public string PolledValue
            {
                get
                {
                    // Never polled shows "????????". A recorded value is formatted by
                    // GetPolledValue, and a poll recorded as null falls back to the current Value.
                    if (!_isPolled)
                    {
                        return InvalidPolledValue;
                    }
                    if (_polledValue != null)
                    {
                        return GetPolledValue();
                    }
                    return Value;
                }
            }

            /// <summary>
            /// Scans the enumeration list for the entry whose number equals the raw value;
            /// Convert.ToInt32 lets long or short raw values match too. With no match it returns
            /// the raw number in brackets followed by a space, such as "[7] ".
            /// </summary>
            private string GetFormattedEnumValue(object rawValue)
            {
                int setID = 1;
              
                Parameter._dynProp.GetEnumeratedValuesList(setID, Parameter.ParameterID.Index, out IEnumerator vals);
                while (vals.MoveNext())
                {
                    Choice choice = Choice.CreateChoice(vals.Current.ToString());
                    // Entries that CreateChoice returns as null are skipped.
                    if (choice != null && choice.Number == Convert.ToInt32(rawValue))
                    {
                        return choice.ToString();
                    }
                }

                return $"[{rawValue.ToString()}] ";
            }

            private string GetNormN2ParamValue(object value)
            {
                // The raw value must be a boxed int. It is multiplied by ConversionFactor and
                // printed with DisplayResolution decimals: 150 with a factor of 0.1 and resolution
                // 1 gives "15.0".
                var doubleValue = (int)value * this.Parameter._staticProp.ConversionFactor;
                string format = "F" + this.Parameter._staticProp.DisplayResolution.ToString();
                return doubleValue.ToString(format);
            }

            private double GetDoubleValue(int value)
            {
                // Undoes the raw scaling: 1234 at resolution 2 gives 12.34.
                return value / Math.Pow(10, Parameter._staticProp.DisplayResolution);
            }

            /// <summary>
            /// Prints exactly DisplayResolution decimals in the current culture, so at resolution
            /// 2, 1234 gives "12.34" and 5 gives "0.05".
            /// </summary>
            public string GetValueWithPrecision(int value)
            {
                double doubleValue = GetDoubleValue(value);
                string format = "F" + Parameter._staticProp.DisplayResolution.ToString();
                return doubleValue.ToString(format);
            }

            /// <summary>
            /// Hours include whole days and are padded to three digits: 90061001 ms (1 d 1 h 1 min
            /// 1 s 1 ms) gives "025:01:01:001". GetTimeDiffWithoutDateIntValue parses this text
            /// back.
            /// </summary>
            private static string GetTimeDiffWithoutDate(long milliSeconds)
            {
                TimeSpan ts = TimeSpan.FromMilliseconds(milliSeconds);
                return string.Format("{0:D3}:{1:D2}:{2:D2}:{3:D3}", ts.Hours + ts.Days * 24, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }

            private static string GetTimeDiffWithDate(long timeUnits)
            {
                // The low 16 bits are a day count and the rest is milliseconds, so (3723000 << 16)
                // | 5 gives "00005 d 01:02:03:000". Hours wrap at 24 because ts.Days is not
                // printed.
                ushort days = (ushort)timeUnits;
                TimeSpan ts = TimeSpan.FromMilliseconds(timeUnits >> 16);                
                return string.Format("{0:D5} d {1:D2}:{2:D2}:{3:D2}:{4:D3}", days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }

            public static bool GetTimeDiffWithoutDateIntValue(string value, out object intValue)
            {
                // Three-digit hours, then minutes and seconds from 00 to 59. The unescaped '.'
                // matches any character, so the ':' written by GetTimeDiffWithoutDate is accepted.
                // The pattern is anchored only at the end.
                Match match = Regex.Match(value, @"([0-9]{3}):([0-5][0-9]):([0-5][0-9]).([0-9]{3})$", RegexOptions.IgnoreCase);
                // Here we check the Match instance.
                if (match.Success && match.Groups.Count == 5)
                {
                    // A TimeSpan of hours, minutes, seconds and milliseconds, so "025:01:01:001"
                    // gives 90061001.
                    TimeSpan ctime = new TimeSpan(0, int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value), int.Parse(match.Groups[4].Value));
                    intValue = (int)ctime.TotalMilliseconds;
                    return true;
                }
                intValue = 0;
                return false;
            }

            public static bool GetTimeOfDayWithoutDateFromMilliSecondsValue(string value, out object intValue)
            {
                // The first hour digit is 0 to 2, and minutes and seconds run from 00 to 59;
                // "01:02:03" gives 3723000 ms.
                Match match = Regex.Match(value, @"([0-2][0-9]):([0-5][0-9]):([0-5][0-9])$", RegexOptions.IgnoreCase);

                if (match.Success && match.Groups.Count == 4)
                {
                    TimeSpan ctime = new TimeSpan(0, int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value), 0);
                    intValue = (int)ctime.TotalMilliseconds;
                    return true;
                }
                intValue = 0;
                return false;
            }

            /// <summary>
            /// Accepts boxed long or int milliseconds. The hh format shows only the hours
            /// component, so whole days drop: 90000000 ms (25 h) shows "01:00:00". Other types show
            /// "xx:xx:xx".
            /// </summary>
            private static string GetTimeOfDayWithoutDateFromMilliSeconds(object value)
            {
                if (value is long)
                {
                    long milliSeconds = (long)value;

                    TimeSpan ts = TimeSpan.FromMilliseconds(milliSeconds);
                    return ts.ToString(@"hh\:mm\:ss");
                }
                else if (value is int)
                {
                    int milliSeconds = (int)value;

                    TimeSpan ts = TimeSpan.FromMilliseconds(milliSeconds);
                    return ts.ToString(@"hh\:mm\:ss");

                }
                else
                {
                    return "xx:xx:xx";
                }
            }


            /// <summary>
            /// Parses "dd-MM-yyyy HH:mm:ss" in the invariant culture and returns milliseconds
            /// measured from 1 Jan 1984 as a boxed long. Text that does not parse gives false and
            /// 0L.
            /// </summary>
            public static bool GetTimeDiffValue(string value, out object retValue)
            {
                try
                {
                    var time = DateTime.ParseExact(value, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);

                    var c1984 = new DateTime(1984, 1, 1, 0, 0, 0);
                    TimeSpan ctime = time - c1984;
                    int days = ctime.Days;
                    ctime.Subtract(TimeSpan.FromDays(days));

                    long milliSeconds = (long)ctime.TotalMilliseconds;
                    retValue = milliSeconds;
                    return true;
                }
                catch (Exception)
                {
                    retValue = (long)0;
                    return false;
                }               
            }

            /// <summary>
            /// Splits after every two characters, with \G anchoring each match to the end of the
            /// previous one, and turns each pair into one char: "414243" gives "ABC". An odd last
            /// digit forms its own one-digit byte.
            /// </summary>
            private static string HexStringToString(string hexString)
            {
                return string.Join("", Regex
                        .Split(hexString, @"(?<=\G..)(?!$)")
                        .Select(x => (char) Convert.ToByte(x, 16)));
            }

            /// <summary>
            /// Parses the text as an address and rebuilds the dotted form from its octets; text
            /// that is not an address throws FormatException.
            /// </summary>
            private static string ReformatIPAddress(string value)
            {
                var octets = IPAddress.Parse(value).ToString().Split('.');
                string ipAddress = "";
                Array.ForEach(octets, octet => { ipAddress += octet + "."; });
                ipAddress = ipAddress.Remove(ipAddress.LastIndexOf('.'));
                return ipAddress;
            }

            /// <summary>
            /// Boxed uint only, with bytes in machine order becoming the octets as in
            /// SetPolledValueImpl; any other type shows "x.x.x.x".
            /// </summary>
            private static string GetIPAddress(object value)
            {
                if (value is uint)
                {
                    uint ipInt = (uint)value;

                    IPAddress ipAddr = new IPAddress(BitConverter.GetBytes(ipInt));

                    return ipAddr.ToString();
                }
                else
                {
                    return "x.x.x.x";
                }
            }

            /// <summary>
            /// Packed long: the low 16 bits are days after 1 Jan 1984 and the upper bits are
            /// milliseconds into that day, so (3723000L &lt;&lt; 16) | 2 gives "03-01-1984
            /// 01:02:03". A boxed int is not accepted, so callers convert to long first.
            /// </summary>
            public static string GetTimeOfDay(object value)
            {
                if (value is long)
                {
                    long fullVal = (long)value;

                    ushort days = (ushort)fullVal;
                    long milliSecs = fullVal >> 16;

                    DateTime dateTime = new DateTime(1984, 1, 1, 0, 0, 0);
                    dateTime = dateTime.AddDays(days);
                    dateTime = dateTime.AddMilliseconds(milliSecs);

                    return dateTime.ToString(@"dd-MM-yyyy HH\:mm\:ss");
                }
                else
                {
                    return "xx-xx-xxxx xx.xx.xx";
                }
            }

            public bool HasHexFormat()
            {
                // Decides both the hex display in GetValueByDisplayFormat and the hex parse in
                // GetRawIntValue.
                return this.Parameter._staticProp.DisplayFormat == (int)ParameterDisplayFormat.DISPLAY_FORMAT_HEX;
            }

            /// <summary>
            /// Appended by GetValueByDisplayFormat and expected by GetRawIntValue; both read this
            /// field, so a change affects display and parsing alike.
            /// </summary>
            public static string HexSuffix = "hex";

            /// <summary>
            /// Unix seconds to local time; used only for the TIMEOFDAY default in the constructor.
            /// </summary>
            private static DateTime CTimeToDate(long ctime)
            {
                return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(ctime).ToLocalTime();
            }

            /// <summary>
            /// Raw value to display text, chosen by display format. Binary is zero-padded to the
            /// bit width of the maximum: max 255 means 8 digits, so 5 shows "00000101bin". Hex uses
            /// 2 digits when the max is 255, 4 when it is 65535, and 8 otherwise. DISPLAY_FORMAT_SET lists
            /// the set bit positions: 5 shows "{0,2}". Any other format falls back to the scaled
            /// decimal. The raw value must be a boxed int or the casts throw.
            /// </summary>
            private string GetValueByDisplayFormat(object rawValue)
            {
                if (this.Parameter._staticProp.DisplayFormat == (int)ParameterDisplayFormat.DISPLAY_FORMAT_BINARY)
                {
                    // The width is the bit length of the maximum. PadLeft does not cut a wider
                    // value, and a negative value prints all 32 bits.
                    int digits = Convert.ToString(this.MaxValueAsInt, 2).Length;
                    return Convert.ToString((int)rawValue, 2).PadLeft(digits, '0') + "bin";
                }
                else if (this.Parameter._staticProp.DisplayFormat == (int)ParameterDisplayFormat.DISPLAY_FORMAT_HEX)
                {
                    if (this.MaxValueAsInt == 255)
                    {
                        // X2, X4 and X8 set a minimum width, so a negative value always prints
                        // eight digits: -1 gives "FFFFFFFFhex".
                        return ((int) rawValue).ToString("X2") + HexSuffix;
                    }
                    else if (this.MaxValueAsInt == 65535)
                    {
                        return ((int)rawValue).ToString("X4") + HexSuffix;
                    }
                    else
                    {
                        return ((int)rawValue).ToString("X8") + HexSuffix;
                    }
                }
                else if (this.Parameter._staticProp.DisplayFormat == (int)ParameterDisplayFormat.DISPLAY_FORMAT_SET)
                {
                    string binaryAsString = Convert.ToString((int)rawValue, 2);
                    string bitSequence = "{";
                    int index = 0;
                    // Walks the bits from least significant. The comma is left off only after the
                    // highest bit, which is always set, so 0 gives "{}" and 3 gives "{0,1}".
                    foreach (char active in binaryAsString.Reverse())
                    {
                        if (active == '1')
                        {
                            bitSequence += index.ToString();
                            if (index < binaryAsString.Length - 1)
                            {
                                bitSequence += ",";
                            }
                        }
                        index++;
                    }
                    bitSequence += "}";
                    return bitSequence;
                }
                return this.GetValueWithPrecision((int)rawValue);
            }

            private string GetPolledValue()
            {
                // Enumeration is checked before type, so an enumerated parameter shows its choice
                // text whatever its DataType. The time types convert to long first, as their
                // formatters expect.
                if (Parameter.IsEnumerated)
                {
                    return GetFormattedEnumValue(_polledValue);
                }
                else if (Parameter.DataType == DataType.TIME_DIFFERENCE_WITHOUT_DATE_INDICATION)
                {
                    return GetTimeDiffWithoutDate(Convert.ToInt64(_polledValue));
                }
                else if(Parameter.DataType == DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION)
                {
                    return GetTimeDiffWithDate(Convert.ToInt64(_polledValue));
                }
                else if (Parameter.DataType == DataType.VISIBLE_STRING)
                {                    
                    return (string)_polledValue;
                }
                else if (Parameter.DataType == DataType.NORM_VALUE_N2)
                {
                    return GetNormN2ParamValue(_polledValue);
                }
                else if (Parameter.DataType == DataType.BYTE_STRING)
                {   
                    return GetIPAddress(_polledValue);
                }
                else if (Parameter.DataType == DataType.TIMEOFDAY_WITHOUT_DATE)
                {
                    return GetTimeOfDayWithoutDateFromMilliSeconds(Convert.ToInt64(_polledValue));
                }
                else if (Parameter.DataType == DataType.TIMEOFDAY)
                {
                    return GetTimeOfDay(Convert.ToInt64(_polledValue));
                }
                else
                {
                    return GetValueByDisplayFormat(_polledValue);
                }
            }

            private static string ByteArrayToString(byte[] data)
            {
                // BitConverter writes "0A-1B", and removing the dashes gives "0A1B".
                return BitConverter.ToString(data).Replace("-", "");
            }


            #region private member attributes
            /// <summary>
            /// Weak link back to the owning DriveParameter.
            /// </summary>
            private WeakReference _parameter;
            /// <summary>
            /// Value of parameter 1; it never goes through _paramDLLValuesStorage.
            /// </summary>
            private int _languageValue;
            /// <summary>
            /// Raw polled object for read-only and P400 command parameters. The Value getter uses
            /// it only when the parameter is not writable.
            /// </summary>
            private object _readOnlyParameterValue;
            /// <summary>
            /// Set only by SetPolledValue for start-up drives; PolledValue shows "????????" until
            /// then.
            /// </summary>
            private bool _isPolled;
            /// <summary>
            /// Raw polled object recorded for start-up drives and formatted by GetPolledValue.
            /// </summary>
            private object _polledValue;
            /// <summary>
            /// Cached display text for VISIBLE_STRING, BYTE_STRING, TIMEOFDAY and NORM_VALUE_N2;
            /// null means it has not been loaded yet.
            /// </summary>
            private string _valueAsString;
            /// <summary>
            /// Replaced in the constructor for numeric types, so the initializer value remains only
            /// for non-numeric parameters, for which HasDefaultValue does not read it.
            /// </summary>
            private readonly int _numericDefaultDllValue = ushort.MaxValue; // used for initialization value
            #endregion

            /// <summary>
            /// Set once in the constructor as display text.
            /// </summary>
            public string DefaultValue { get; }

            public int GetNumericDllValue()
            {
                // Storage must return a boxed int for the parameter's Index; any other type throws
                // InvalidCastException.
                return (int)_paramDLLValuesStorage.getCurrentValue(this.Parameter.ParameterID.Index);
            }

            public bool HasDefaultValue
            {
                get
                {
                    // Parameter 1 and the non-numeric types compare Value text with DefaultValue.
                    // Numeric types compare the raw storage integer with _numericDefaultDllValue.
                    if (Parameter.IsLanguageParameter())
                    {
                        return Value == DefaultValue;
                    }
                    if (Parameter.IsNumericDllParam())
                    {
                        return (_numericDefaultDllValue == GetNumericDllValue());
                    }
                    return Value == DefaultValue;
                }
            }

            public bool HasStartupValueValidationError
            {
                get
                {
                    return false;
                }
            }

            public string StartupValueValidationErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }
        }

    }
}
