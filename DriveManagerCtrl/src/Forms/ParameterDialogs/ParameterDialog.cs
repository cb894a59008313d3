/*
 * Base form for dialogs about one drive parameter: a subclass passes the parameter to the
 * protected constructor and hands its result back through Value.
 */
using System.Windows.Forms;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Forms.ParameterDialogs
{
    public class ParameterDialog : Form
    {
        protected readonly DriveParameter _parameter;
        public string Value { get; protected set; }

        /// <summary>
        /// Private, so every subclass has to go through the constructor that takes a parameter.
        /// </summary>
        private ParameterDialog()
        {
        }

        protected ParameterDialog(DriveParameter parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// For ParameterID 12 and Name "Speed" this returns "12: Speed"; a null _parameter throws.
        /// </summary>
        protected string GetParameterNameText()
        {
            return _parameter.ParameterID + ": " + _parameter.Name;
        }
    }
}
