/*
 * Event arguments that carry the sorted set of parameter IDs affected by a change, stored as
 * passed.
 */
using System;
using System.Collections.Generic;

namespace DriveManagerCtrl
{
    public class ParamChangedEventArgs : EventArgs
    {
        public SortedSet<ParameterID> AffectedParameterIDs { get; }
        public ParamChangedEventArgs(SortedSet<ParameterID> affectedParameters)
        {
            AffectedParameterIDs = affectedParameters;
        }
    }
}
