using System.Collections;
using System.Collections.Generic;

namespace DriveManagerCtrl.Source.P600Xml
{
    /// <summary>
    /// Implementation of IDynamicProps on top of P600ParameterRecord.
    /// SetCurrentValue does not write to a device — it just caches the value to subsequently return it via GetCurrentValue.
    /// </summary>
    internal sealed class XmlDynamicProps : IDynamicProps
    {
        /// <summary>
        /// Read-only view of the record. Only _currentIntValue changes, and it is shared by all
        /// setup and index values.
        /// </summary>
        private readonly P600ParameterRecord _rec;
        private int? _currentIntValue;

        public XmlDynamicProps(P600ParameterRecord record)
        {
            _rec = record;
        }

        public void GetName(out object name)
        {
            name = _rec.NameRecord?.ParamName ?? string.Empty;
        }

        public void GetDisplayUnit(int setup, out object unit)
        {
            unit = _rec.UnitOfMeasure ?? string.Empty;
        }

        public void GetCurrentValue(int setup, int index, out object value)
        {
            // If the value was already set via the application — return it,
            // otherwise return the parameter's default value.
            if (_currentIntValue != null) { value = _currentIntValue.Value; return; }

            // A negative index means scalar. A non-numeric default gives 0.
            if (int.TryParse(_rec.GetDefaultValue(index < 0 ? null : index), out int iv))
                value = iv;
            else
                value = 0;
        }

        public void GetStringCurrentValue(int setup, int index, out object value)
        {
            // Ignores any value cached by SetCurrentValue, so after a set this can differ from
            // GetCurrentValue.
            value = _rec.GetDefaultValue(index < 0 ? null : index) ?? string.Empty;
        }

        public void SetCurrentValue(int setup, int index, int value, out int retVal)
        {
            // Always accepted without a range check; retVal 1 signals success.
            _currentIntValue = value;
            retVal = 1;
        }

        public void GetHelpText(out object helpText)
        {
            helpText = _rec.NameRecord?.ParamDescription ?? string.Empty;
        }

        /// <summary>
        /// Choice keys outside the limits are hidden, and a limit equal to XmlNone.Value is not
        /// applied. Items have the form "key:description", the form Choice.CreateChoice parses.
        /// </summary>
        public void GetEnumeratedValuesList(int setup, int index, out IEnumerator choices)
        {
            var list = new List<string>();
            int min = _rec.GetMin(), max = _rec.GetMax();
            foreach (var kv in _rec.Choices)
            {
                if (min != XmlNone.Value && kv.Key < min) continue;
                if (max != XmlNone.Value && kv.Key > max) continue;
                list.Add($"{kv.Key}:{kv.Value}");
            }
            choices = list.GetEnumerator();
        }

        public void IsValidValue(int setup, int index, int value, out int isValid)
        {
            // Checks only the choice keys, not min or max, so a non-enumerated parameter rejects
            // every value.
            isValid = _rec.Choices.ContainsKey(value) ? 1 : 0;
        }

        public void GetMin(int setup, int index, out object value)
        {
            int min = _rec.GetMin();
            // Null means no limit.
            value = (min == XmlNone.Value) ? null : min;
        }

        public void GetMax(int setup, int index, out object value)
        {
            int max = _rec.GetMax();
            value = (max == XmlNone.Value) ? null : max;
        }
    }
}
