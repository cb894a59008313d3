using System;
using System.Collections;
using System.Collections.Generic;
using DriveManager.Ipc.Contract;
using DriveManagerCtrl.Source.P600Xml;
using static DriveManagerCtrl.Source.DriveParameter;
using TCatSysManagerLib;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// Builds serializable snapshots from the live drive's parameter properties.
    /// </summary>
    public static class SnapshotBuilder
    {
        public static DriveDescriptorDto ToDescriptorDto(DriveDescriptor d)
        {
            // Null strings become empty so the DTO never carries null text fields.
            return new DriveDescriptorDto
            {
                DriveSeries = d.DriveSeries ?? string.Empty,
                SoftwareVersion = d.SoftwareVersion ?? string.Empty,
                ProgID = d.ProgID ?? string.Empty,
                BaseDrive = d.BaseDrive ?? string.Empty,
                DatabaseVersion = d.DatabaseVersion ?? string.Empty,
                LanguageFilesSeries = d.LanguageFilesSeries ?? string.Empty,
                PudFile = d.PudFile ?? string.Empty,
                Family = (int)d.Family,
                OptionA = d.OptionA ?? string.Empty,
                OptionB = d.OptionB ?? string.Empty,
                OptionC0 = d.OptionC0 ?? string.Empty,
                OptionC1 = d.OptionC1 ?? string.Empty,
                DriveInfoString = d.DriveInfoString ?? string.Empty,
            };
        }

        public static DriveDescriptor FromDescriptorDto(DriveDescriptorDto d)
        {
            // P600 drives are rebuilt from the info string, all other families from database
            // version, PUD file and options C0/C1; fields not passed to the chosen constructor are
            // not restored.
            return d.Family == (int)DriveFamily.P600
                ? new DriveDescriptor(d.DriveSeries, d.SoftwareVersion, d.DriveInfoString, d.OptionA, d.OptionB)
                : new DriveDescriptor(d.DriveSeries, d.SoftwareVersion, d.DatabaseVersion, d.PudFile, d.OptionB, d.OptionC0, d.OptionC1);
        }

        internal static ParamIdDto ToDto(DriveManagerCtrl.Interfaces.IParameterID id)
        {
            // The index is narrowed to ushort, so values outside 0..65535 wrap.
            return new ParamIdDto { Number = id.Number, Index = (ushort)id.Index };
        }

        internal static StaticPropsDto BuildStatic(IStaticProps cs)
        {
            return new StaticPropsDto
            {
                DataType = cs.DataType,
                Number = cs.Number,
                IsShownInPcList = cs.IsShownInPcList,
                IsStdBusReadOnly = cs.IsStdBusReadOnly,
                IsArray = cs.IsArray,
                ArrayLength = cs.ArrayLength,
                IsEnumerated = cs.IsEnumerated,
                DisplayResolution = cs.DisplayResolution,
                DisplayFormat = cs.DisplayFormat,
                ConversionFactor = cs.ConversionFactor,
                DefaultValue = ValueDto.FromObject(Safe(() => cs.DefaultValue)),
                NotWhileRunning = SafeBool(() => cs.NotWhileRunning),
                ComponentCount = SafeInt(() => cs.ComponentCount),
                ComponentSeparator = SafeStr(() => cs.ComponentSeparator),
            };
        }

        internal static DynamicBlockDto BuildDynamic(IStaticProps cs, IDynamicProps cd)
        {
            var b = new DynamicBlockDto();
            // Each read is wrapped so one failing property leaves an empty string instead of
            // aborting the whole snapshot.
            b.Name = SafeStr(() => { cd.GetName(out object o); return o; });
            b.DisplayUnit = SafeStr(() => { cd.GetDisplayUnit(SETUP, out object o); return o; });
            b.HelpText = SafeStr(() => { cd.GetHelpText(out object o); return o; });

            // A non-array parameter, or an array reporting zero length, still gets one slot, so
            // index 0 is always present on the other side.
            int count = (cs.IsArray != 0 && cs.ArrayLength > 0) ? cs.ArrayLength : 1;
            bool enumerated = cs.IsEnumerated != 0;
            for (int i = 0; i < count; ++i)
            {
                b.CurrentValueByIndex.Add(ValueDto.FromObject(SafeCurrent(cd, i)));
                b.StringCurrentValueByIndex.Add(ValueDto.FromObject(SafeStringCurrent(cd, i)));
                b.MinByIndex.Add(ValueDto.FromObject(SafeMin(cd, i)));
                b.MaxByIndex.Add(ValueDto.FromObject(SafeMax(cd, i)));
                // Non-enumerated entries get an empty list rather than null, so every per-index
                // list keeps the same length as count.
                b.EnumeratedChoicesByIndex.Add(enumerated ? BuildChoices(cd, i) : new List<ChoiceDto>());
            }
            return b;
        }

        /// <summary>
        /// Every read asks for setup 1; other setups are not captured in the snapshot.
        /// </summary>
        private const int SETUP = 1;

        private static object SafeCurrent(IDynamicProps cd, int index)
        {
            // A failed read becomes null, which ValueDto carries across; readers of the snapshot
            // must accept null at any index.
            try { cd.GetCurrentValue(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeStringCurrent(IDynamicProps cd, int index)
        {
            try { cd.GetStringCurrentValue(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeMin(IDynamicProps cd, int index)
        {
            try { cd.GetMin(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeMax(IDynamicProps cd, int index)
        {
            try { cd.GetMax(SETUP, index, out object o); return o; }
            catch { return null; }
        }

        private static List<ChoiceDto> BuildChoices(IDynamicProps cd, int index)
        {
            var list = new List<ChoiceDto>();
            try
            {
                // A null enumerator or any exception yields the choices gathered so far, possibly
                // none.
                cd.GetEnumeratedValuesList(SETUP, index, out IEnumerator e);
                if (e == null) return list;
                while (e.MoveNext())
                {
                    var c = Choice.CreateChoice(e.Current?.ToString() ?? string.Empty);
                    // Entries that Choice.CreateChoice rejects with null are dropped, so the list
                    // can be shorter than the drive's own.
                    if (c != null) list.Add(new ChoiceDto { Number = c.Number, Text = c.Text });
                }
            }
            catch { }
            return list;
        }

        private static object Safe(Func<object> read)
        {
            try { return read(); }
            catch { return null; }
        }
        private static string SafeStr(Func<object> read)
        {
            try { object v = read(); return v?.ToString() ?? string.Empty; }
            catch { return string.Empty; }
        }
        private static bool SafeBool(Func<bool> read)
        {
            try { return read(); }
            catch { return false; }
        }
        private static int SafeInt(Func<int> read)
        {
            try { return read(); }
            catch { return 0; }
        }
    }
}
