/*
 * Holds one entry of a parameter's enumeration as a number and a text, parsed from "number:text"
 * and shown as "[number] text"; static helpers parse that shown form back and find the shown form
 * for a raw value.
 */
using System;
using PARAMETERDLLLib;
using System.Collections;

namespace DriveManagerCtrl.Source
{
	#region Choice
	public class Choice
	{
		public int Number { get; private set; }

		public string Text { get; private set; }

		private Choice(int number, string text)
		{
			this.Number = number;
			this.Text = text;
		}

		public override string ToString()
		{
			return string.Format("[{0}] {1}", this.Number, this.Text);
		}

		public static int GetRawValue(string textToParse)
		{
			// For "[3] Off" the marker is at 2, so "3" is parsed; otherwise 0.
			int i = textToParse.IndexOf("] ");
			if (i < 1)
			{
				return 0;
			}
			return Convert.ToInt32(textToParse.Substring(1, i - 1), 10);
		}

		public static string GetText(string textToParse)
		{
			int i = textToParse.IndexOf("] ");
			if (i < 1)
			{
				return "";
			}
			return textToParse.Substring(i + 2);
		}

		public static Choice CreateChoice(string textToParse)
		{
			// Only the first colon splits, so "2:A:B" gives 2 and "A:B"; a missing or leading
			// colon yields null.
			int idx = textToParse.IndexOf(':');
			if (idx < 1)
			{
				return null;
			}
			int number = Convert.ToInt32(textToParse.Substring(0, idx), 10);
			string text = textToParse.Substring(idx + 1);
			return new Choice(number, text);
		}

		public static string GetFormattedEnumValue(ParameterID parameterID, IParameter2 parameterInterface, object rawValue) {

			int setupNumber = 1;

			IEnumerator e;
			parameterInterface.getEnumeratedValuesList( setupNumber, parameterID.Index, out e );

			while( e.MoveNext() ) {
				Choice c = Choice.CreateChoice( e.Current.ToString() );
				if( c.Number == Convert.ToInt32( rawValue ) ) {
					return c.ToString();
				}
			}

			// Without a match the text part is empty, e.g. "[7] ", so GetText returns "".
			return string.Format( "[{0}] ", rawValue.ToString() );
		}
	}
	#endregion // Choice
}
