/*
 * Checks that parameter data rebuilt through the snapshot path reads back the same as the live
 * data it came from, and that two drive models agree in structure. Verify walks each
 * DriveParameter of a drive, builds snapshot DTOs from its live static and dynamic props and wraps
 * them in the snapshot prop classes. It then compares both sides through the same interfaces, per
 * array index for values, limits and choices. CompareDrives checks the key set, download order and
 * group tree of two drives. Both write into a Report that counts comparisons and collects mismatch
 * and error lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// Read-only consistency verification: for each loaded parameter, builds the snapshot
    /// DTO from the LIVE props and wraps it as SnapshotStaticProps/SnapshotDynamicProps, then compares
    /// the IStaticProps/IDynamicProps members against the live props at every array index.
    /// </summary>
    public static class SnapshotSelfCheck
    {
        /// <summary>
        /// Passed as the access type to every dynamic getter on both sides, so live and snapshot
        /// data are read through the same view.
        /// </summary>
        private const int Setup = 1; // ParameterAccessType.Setup

        /// <summary>
        /// Collects results across Verify and CompareDrives; the comparison helpers change its
        /// public fields directly.
        /// </summary>
        public sealed class Report
        {
            public int ParametersChecked;
            public int FieldsCompared;
            public readonly List<string> Mismatches = new List<string>();
            public readonly List<string> Errors = new List<string>();
            /// <summary>
            /// A null drive or any extraction error fails the report even when there are no
            /// mismatches.
            /// </summary>
            public bool Passed { get { return Mismatches.Count == 0 && Errors.Count == 0; } }

            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Parameters checked : {0}", ParametersChecked));
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Fields compared    : {0}", FieldsCompared));
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Mismatches         : {0}", Mismatches.Count));
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Extraction errors  : {0}", Errors.Count));
                int n = 0;
                // At most 50 mismatches and 20 errors are listed, and the notice is added only
                // when entries remain: 51 mismatches print 50 lines plus the notice, while exactly
                // 50 print 50 lines and no notice.
                foreach (string m in Mismatches) { sb.AppendLine("    [MISMATCH] " + m); if (++n >= 50 && Mismatches.Count > n) { sb.AppendLine("    … (more suppressed)"); break; } }
                n = 0;
                foreach (string e in Errors) { sb.AppendLine("    [ERROR] " + e); if (++n >= 20 && Errors.Count > n) { sb.AppendLine("    … (more suppressed)"); break; } }
                sb.AppendLine(Passed ? "  RESULT: PASS" : "  RESULT: FAIL");
                return sb.ToString();
            }
        }

        public static Report Verify(Drive drive)
        {
            var report = new Report();
            // A null drive yields one error and no checks.
            if (drive == null) { report.Errors.Add("drive is null"); return report; }

            foreach (KeyValuePair<IParameterID, IParameter> kv in drive.Parameters)
            {
                DriveParameter dp = kv.Value as DriveParameter;
                // Parameters of other IParameter types are skipped and not counted.
                if (dp == null) continue;
                string tag = "#" + kv.Key.Number + "." + kv.Key.Index;

                // An exception escaping VerifyOne becomes an error line, and the parameter is left
                // out of ParametersChecked; mismatches it recorded before throwing stay in the
                // report.
                try
                {
                    VerifyOne(dp, kv.Key, tag, report);
                    report.ParametersChecked++;
                }
                catch (Exception ex)
                {
                    report.Errors.Add(tag + ": " + ex.GetType().Name + ": " + ex.Message);
                }
            }
            return report;
        }

        /// <summary>
        /// Compares two already-populated Drive models (e.g. communication-built vs snapshot-built) for
        /// STRUCTURAL consistency: parameter key set, download order, and the group tree. Accumulates into
        /// the same Report as Verify (which only checks per-parameter props). Read-only; no I/O.
        /// </summary>
        public static void CompareDrives(Drive expected, Drive actual, Report report)
        {
            // Neither drive is checked for null. Messages label expected as com and actual as
            // snap.
            CompareParamKeys(expected, actual, report);
            CompareDownloadOrder(expected, actual, report);
            CompareGroupTree(expected.AllParametersGroup, actual.AllParametersGroup, "root", report);
        }

        private static void CompareParamKeys(Drive com, Drive snap, Report r)
        {
            r.FieldsCompared++;
            // A count difference is reported, then every key missing from either side, found by
            // the dictionaries' own key lookup.
            if (com.Parameters.Count != snap.Parameters.Count)
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "Param dict count: com={0} snap={1}", com.Parameters.Count, snap.Parameters.Count));
            foreach (IParameterID key in com.Parameters.Keys)
                if (!snap.Parameters.ContainsKey(key)) r.Mismatches.Add("Param missing in snapshot: #" + key.Number + "." + key.Index);
            foreach (IParameterID key in snap.Parameters.Keys)
                if (!com.Parameters.ContainsKey(key)) r.Mismatches.Add("Param extra in snapshot: #" + key.Number + "." + key.Index);
        }

        private static void CompareDownloadOrder(Drive com, Drive snap, Report r)
        {
            r.FieldsCompared++;
            List<IParameterID> a = com.DownloadOrder;
            List<IParameterID> b = snap.DownloadOrder;
            // Positions are compared by Number and Index, not by reference. With lengths 10 and 8
            // the count is reported and only positions 0 to 7 are compared.
            if (a.Count != b.Count)
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "DownloadOrder count: com={0} snap={1}", a.Count, b.Count));
            int n = Math.Min(a.Count, b.Count);
            for (int i = 0; i < n; i++)
                if (a[i].Number != b[i].Number || a[i].Index != b[i].Index)
                    r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "DownloadOrder[{0}]: com=#{1}.{2} snap=#{3}.{4}", i, a[i].Number, a[i].Index, b[i].Number, b[i].Index));
        }

        /// <summary>Same shape/names/order/params (index + number).</summary>
        private static void CompareGroupTree(IGroup a, IGroup b, string path, Report r)
        {
            r.FieldsCompared++;
            // Two nulls count as equal; a single null is a presence mismatch and ends that branch.
            if (a == null || b == null)
            {
                if (!ReferenceEquals(a, b)) r.Mismatches.Add(path + ": group presence com=" + (a != null) + " snap=" + (b != null));
                return;
            }
            // A null FullName is compared as empty.
            if (!string.Equals(a.FullName ?? string.Empty, b.FullName ?? string.Empty, StringComparison.Ordinal))
                r.Mismatches.Add(path + " FullName: com=\"" + a.FullName + "\" snap=\"" + b.FullName + "\"");
            if (a.GroupId != b.GroupId)
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} GroupId: com={1} snap={2}", path, a.GroupId, b.GroupId));

            // Differing subgroup counts are reported once and the children are not compared.
            if (a.SubGroups.Count != b.SubGroups.Count)
            {
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} SubGroups count: com={1} snap={2}", path, a.SubGroups.Count, b.SubGroups.Count));
                return;
            }

            // Parameter lists are compared only at leaf groups, so a group with subgroups has its
            // own Parameters ignored. A count difference skips the per-position check.
            if (a.SubGroups.Count == 0)
            {
                List<IParameter> pa = a.Parameters;
                List<IParameter> pb = b.Parameters;
                if (pa.Count != pb.Count)
                    r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} Params count: com={1} snap={2}", path, pa.Count, pb.Count));
                else for (int i = 0; i < pa.Count; i++)
                    if (pa[i].ParameterID.Number != pb[i].ParameterID.Number || pa[i].ParameterID.Index != pb[i].ParameterID.Index)
                        r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} Param[{1}]: com=#{2}.{3} snap=#{4}.{5}", path, i, pa[i].ParameterID.Number, pa[i].ParameterID.Index, pb[i].ParameterID.Number, pb[i].ParameterID.Index));
                return;
            }
            // Children are matched by position and named by index, e.g. root/0/2 is the third
            // child of the root's first child.
            int n = Math.Min(a.SubGroups.Count, b.SubGroups.Count);
            for (int i = 0; i < n; i++)
                CompareGroupTree(a.SubGroups[i], b.SubGroups[i], path + "/" + i, r);
        }

        /// <summary>
        /// Func cannot declare out parameters, so this delegate lets lambdas wrap the out-style
        /// getters for SafeOut.
        /// </summary>
        private delegate void OutReader(int index, out object value);

        private static void VerifyOne(DriveParameter p, IParameterID id, string tag, Report report)
        {
            // Reads the parameter's internal prop objects, so the check works on exactly the
            // objects handed to SnapshotBuilder.
            IStaticProps liveStatic = p._staticProp;
            IDynamicProps liveDyn = p._dynProp;

            // Build snapshot DTO from the LIVE props, then read it back through the Snapshot* wrappers.
            var sDto = SnapshotBuilder.BuildStatic(liveStatic);
            var dDto = SnapshotBuilder.BuildDynamic(liveStatic, liveDyn);
            SnapshotStaticProps snapStatic = new SnapshotStaticProps(sDto);
            SnapshotDynamicProps snapDyn = new SnapshotDynamicProps(dDto);

            // ---- static numeric / bool members ----
            CmpInt(report, tag, "DataType", liveStatic.DataType, snapStatic.DataType);
            // These getters run unguarded, so a throw on either side ends this parameter's checks
            // and Verify records it as an error.
            CmpInt(report, tag, "Number", liveStatic.Number, snapStatic.Number);
            CmpInt(report, tag, "IsShownInPcList", liveStatic.IsShownInPcList, snapStatic.IsShownInPcList);
            CmpInt(report, tag, "IsStdBusReadOnly", liveStatic.IsStdBusReadOnly, snapStatic.IsStdBusReadOnly);
            CmpInt(report, tag, "IsArray", liveStatic.IsArray, snapStatic.IsArray);
            CmpInt(report, tag, "ArrayLength", liveStatic.ArrayLength, snapStatic.ArrayLength);
            CmpInt(report, tag, "IsEnumerated", liveStatic.IsEnumerated, snapStatic.IsEnumerated);
            CmpInt(report, tag, "DisplayResolution", liveStatic.DisplayResolution, snapStatic.DisplayResolution);
            CmpInt(report, tag, "DisplayFormat", liveStatic.DisplayFormat, snapStatic.DisplayFormat);
            CmpDouble(report, tag, "ConversionFactor", liveStatic.ConversionFactor, snapStatic.ConversionFactor);
            // Only the live read is wrapped: a throwing live getter compares as false, 0 or an
            // empty string, while a throw on the snapshot side still reaches Verify.
            CmpBool(report, tag, "NotWhileRunning", SafeBoolRead(() => liveStatic.NotWhileRunning), snapStatic.NotWhileRunning);
            CmpInt(report, tag, "ComponentCount", SafeIntRead(() => liveStatic.ComponentCount), snapStatic.ComponentCount);
            CmpStr(report, tag, "ComponentSeparator", SafeStrRead(() => liveStatic.ComponentSeparator), snapStatic.ComponentSeparator);
            CmpVal(report, tag, "DefaultValue", SafeGet(() => liveStatic.DefaultValue), SafeGet(() => snapStatic.DefaultValue));

            // ---- dynamic simple members ----
            object snapName;
            // The snapshot getters run unguarded; a null result is passed as null, which CmpStr
            // treats like the empty string a failing live read gives.
            snapDyn.GetName(out snapName);
            object snapUnit;
            snapDyn.GetDisplayUnit(Setup, out snapUnit);
            object snapHelp;
            snapDyn.GetHelpText(out snapHelp);
            CmpStr(report, tag, "Name", SafeStrRead(() => { object v; liveDyn.GetName(out v); return v; }), snapName != null ? snapName.ToString() : null);
            CmpStr(report, tag, "DisplayUnit", SafeStrRead(() => { object v; liveDyn.GetDisplayUnit(Setup, out v); return v; }), snapUnit != null ? snapUnit.ToString() : null);
            CmpStr(report, tag, "HelpText", SafeStrRead(() => { object v; liveDyn.GetHelpText(out v); return v; }), snapHelp != null ? snapHelp.ToString() : null);

            // ---- per array index ----
            int n = (liveStatic.IsArray != 0 && liveStatic.ArrayLength > 0) ? liveStatic.ArrayLength : 1;
            bool isEnum = liveStatic.IsEnumerated != 0;
            // n is ArrayLength only for an array with positive length, else 1; IsArray 1 with
            // ArrayLength 4 checks indices 0 to 3, with ArrayLength 0 only index 0.
            for (int i = 0; i < n; i++)
            {
                // Each index adds four comparisons, plus one for choices when enumerated; a getter
                // that throws gives null on its side, so both sides throwing still match.
                CmpVal(report, tag, "CurrentValue[" + i + "]", SafeOut((int idx, out object v) => liveDyn.GetCurrentValue(Setup, idx, out v), i), SafeOut((int idx, out object v) => snapDyn.GetCurrentValue(Setup, idx, out v), i));
                CmpVal(report, tag, "StringCurrentValue[" + i + "]", SafeOut((int idx, out object v) => liveDyn.GetStringCurrentValue(Setup, idx, out v), i), SafeOut((int idx, out object v) => snapDyn.GetStringCurrentValue(Setup, idx, out v), i));
                CmpVal(report, tag, "Min[" + i + "]", SafeOut((int idx, out object v) => liveDyn.GetMin(Setup, idx, out v), i), SafeOut((int idx, out object v) => snapDyn.GetMin(Setup, idx, out v), i));
                CmpVal(report, tag, "Max[" + i + "]", SafeOut((int idx, out object v) => liveDyn.GetMax(Setup, idx, out v), i), SafeOut((int idx, out object v) => snapDyn.GetMax(Setup, idx, out v), i));

                if (isEnum)
                    CmpChoices(report, tag, i, liveDyn, snapDyn);
            }
        }

        private static object SafeOut(OutReader reader, int index)
        {
            // Any exception becomes null, which Norm renders as <null>.
            try { object v; reader(index, out v); return v; } catch { return null; }
        }

        private static string SafeStrRead(Func<object> read)
        {
            // A null value and a throw both give the empty string.
            try { object v = read(); return v != null ? v.ToString() : string.Empty; } catch { return string.Empty; }
        }

        private static bool SafeBoolRead(Func<bool> read) { try { return read(); } catch { return false; } }
        private static int SafeIntRead(Func<int> read) { try { return read(); } catch { return 0; } }
        private static object SafeGet(Func<object> get) { try { return get(); } catch { return null; } }

        private static void CmpInt(Report r, string tag, string field, int a, int b)
        {
            r.FieldsCompared++;
            if (a != b) r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}: live={2} snap={3}", tag, field, a, b));
        }

        private static void CmpDouble(Report r, string tag, string field, double a, double b)
        {
            r.FieldsCompared++;
            // Uses an absolute tolerance: 0.1 against 0.1000000001 differs by 1e-10 and passes.
            // Both values are printed in round-trip form.
            if (Math.Abs(a - b) > 1e-9) r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}: live={2} snap={3}", tag, field, Inv(a), Inv(b)));
        }

        private static void CmpBool(Report r, string tag, string field, bool a, bool b)
        {
            r.FieldsCompared++;
            if (a != b) r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}: live={2} snap={3}", tag, field, a, b));
        }

        private static void CmpStr(Report r, string tag, string field, string a, string b)
        {
            r.FieldsCompared++;
            // Null and empty compare equal, though the message shows the values as they came in.
            if (!string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal))
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}: live=\"{2}\" snap=\"{3}\"", tag, field, a, b));
        }

        /// <summary>Compare scalar-ish values canonically (floating-point numbers round-trip, else invariant ToString).</summary>
        private static void CmpVal(Report r, string tag, string field, object a, object b)
        {
            // Values are compared as normalized text, so boxed int 5 and long 5 both give "5" and
            // match, while null gives "<null>" and does not match an empty string.
            r.FieldsCompared++;
            string sa = Norm(a), sb = Norm(b);
            if (!string.Equals(sa, sb, StringComparison.Ordinal))
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1}: live=[{2}] snap=[{3}]", tag, field, sa, sb));
        }

        private static void CmpChoices(Report r, string tag, int index, IDynamicProps live, IDynamicProps snap)
        {
            r.FieldsCompared++;
            List<string> a = ReadChoices(live, index);
            List<string> b = ReadChoices(snap, index);
            // A length difference is reported once with no item checks; otherwise each differing
            // position is its own mismatch.
            if (a.Count != b.Count)
            {
                r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} Choices[{1}]: count live={2} snap={3}", tag, index, a.Count, b.Count));
                return;
            }
            for (int k = 0; k < a.Count; k++)
                if (!string.Equals(a[k], b[k], StringComparison.Ordinal))
                    r.Mismatches.Add(string.Format(CultureInfo.InvariantCulture, "{0} Choices[{1}][{2}]: live=\"{3}\" snap=\"{4}\"", tag, index, k, a[k], b[k]));
        }

        private static List<string> ReadChoices(IDynamicProps dp, int index)
        {
            var list = new List<string>();
            try
            {
                System.Collections.IEnumerator e;
                dp.GetEnumeratedValuesList(Setup, index, out e);
                // A null enumerator compares as an empty choice list.
                if (e == null) return list;
                while (e.MoveNext())
                {
                    // Items that Choice.CreateChoice parses are stored as Number=Text; for any
                    // other item the raw string is kept.
                    Choice c = Choice.CreateChoice(e.Current != null ? e.Current.ToString() : string.Empty);
                    list.Add(c != null ? c.Number + "=" + c.Text : (e.Current != null ? e.Current.ToString() : string.Empty));
                }
            }
            catch { /* compare what we got */ }
            return list;
        }

        private static string Norm(object o)
        {
            if (o == null) return "<null>";
            // A float is widened to double before formatting, so 0.1f and a double 0.1 produce
            // different strings.
            if (o is double) return Inv((double)o);
            if (o is float) return Inv((float)o);
            // Booleans become lower-case true or false.
            if (o is bool) return (bool)o ? "true" : "false";
            IFormattable f = o as IFormattable;
            // Other formattable values use the invariant culture, so the decimal separator does
            // not depend on the machine's culture.
            if (f != null) return f.ToString(null, CultureInfo.InvariantCulture);
            return o.ToString();
        }

        private static string Inv(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture); // round-trip
        }
    }
}
