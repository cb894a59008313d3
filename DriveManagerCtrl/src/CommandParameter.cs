/*
 * Answers whether a parameter number belongs to a fixed set of command parameters, using one
 * lookup in a static hash set that is built once and never changed.
 */
using System.Collections.Generic;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl
{
	#region class CommandParameter
	internal class CommandParameter
	{
		// hash set with command parameters
		private static readonly HashSet<int> Numbers = new HashSet<int>() { 
11,12,50,51,67,70,84,85,86,123,129,137,205,211,590,593,595,597,
653,663,673,683,702,733,740,806,845,952,970,971,1031,1228,1303,1422,1428,1429,
1506,1507,1581,2315,2318,3644,3654,3664,4290,4520,4545,4609,4620,4621,4622,
4623,4624,4630,4631,4632,4633,4634,4635,4640,4641,4642,9950,9951,9966};

		public static bool IsCommandParameter(int parameterNumber) {
			// Returns false for any number not listed, including zero and negatives.
			return Numbers.Contains(parameterNumber);
		}
	}
	#endregion // class CommandParameter
}
