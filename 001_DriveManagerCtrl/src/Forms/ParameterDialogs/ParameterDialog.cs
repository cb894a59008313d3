using System.Windows.Forms;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Forms.ParameterDialogs
{
    public class ParameterDialog : Form
    {
        protected readonly Parameter _parameter;
        public string Value { get; protected set; }

        /// <summary>
        /// The parameterless constructor is private so every dialog must be built with a parameter
        /// to edit.
        /// </summary>
        private ParameterDialog()
        {
        }

        protected ParameterDialog(Parameter parameter)
        {
            _parameter = parameter;
        }

        protected string GetParameterNameText()
        {
            return _parameter.ParameterID + ": " + _parameter.Name;
        }
    }
}
