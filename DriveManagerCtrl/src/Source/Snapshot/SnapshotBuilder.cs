/*
 * Converts drive descriptors and live parameter property objects into transfer DTOs, and
 * descriptor DTOs back into descriptors. BuildStatic copies one parameter's static properties.
 * BuildDynamic reads the name, unit and help text once, then reads the current value, string
 * value, min, max and enumerated choices for each element index, always passing SETUP as the setup
 * argument. Most reads go through try/catch helpers, so a failing getter leaves null, an empty
 * string, false or 0 in that slot and the snapshot still completes.
 */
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
        /// <summary>
        /// Null string fields become empty strings, and Family is stored as its integer value.
        /// </summary>
        public static DriveDescriptorDto ToDescriptorDto(DriveDescriptor d)
        {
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
            // Index is cast to ushort without a range check.
            return new ParamIdDto { Number = id.Number, Index = (ushort)id.Index };
        }

        internal static StaticPropsDto BuildStatic(IStaticProps staticProps)
        {
            // The first ten fields are copied directly, so an exception from any of those getters
            // reaches the caller. Only the last four reads are wrapped: DefaultValue falls back to
            // null, NotWhileRunning to false, ComponentCount to 0 and ComponentSeparator to an
            // empty string.
            return new StaticPropsDto
            {
                DataType = staticProps.DataType,
                Number = staticProps.Number,
                IsShownInPcList = staticProps.IsShownInPcList,
                IsStdBusReadOnly = staticProps.IsStdBusReadOnly,
                IsArray = staticProps.IsArray,
                ArrayLength = staticProps.ArrayLength,
                IsEnumerated = staticProps.IsEnumerated,
                DisplayResolution = staticProps.DisplayResolution,
                DisplayFormat = staticProps.DisplayFormat,
                ConversionFactor = staticProps.ConversionFactor,
                DefaultValue = ValueDto.FromObject(Safe(() => staticProps.DefaultValue)),
                NotWhileRunning = SafeBool(() => staticProps.NotWhileRunning),
                ComponentCount = SafeInt(() => staticProps.ComponentCount),
                ComponentSeparator = SafeStr(() => staticProps.ComponentSeparator),
            };
        }

        internal static DynamicBlockDto BuildDynamic(IStaticProps staticProps, IDynamicProps dynProps)
        {
            var block = new DynamicBlockDto();
            // These are read once per parameter, not once per index. A failed read or a null
            // result gives an empty string.
            block.Name = SafeStr(() => { dynProps.GetName(out object o); return o; });
            block.DisplayUnit = SafeStr(() => { dynProps.GetDisplayUnit(SETUP, out object o); return o; });
            block.HelpText = SafeStr(() => { dynProps.GetHelpText(out object o); return o; });

            // An array with IsArray nonzero and ArrayLength 4 yields four entries. A scalar, or an
            // array whose ArrayLength is 0 or negative, yields a single entry for index 0.
            int count = (staticProps.IsArray != 0 && staticProps.ArrayLength > 0) ? staticProps.ArrayLength : 1;
            bool enumerated = staticProps.IsEnumerated != 0;
            // Each pass adds exactly one entry to each of the five lists, so all five have length
            // count and position i refers to the same element in every list.
            for (int i = 0; i < count; ++i)
            {
                block.CurrentValueByIndex.Add(ValueDto.FromObject(SafeCurrent(dynProps, i)));
                block.StringCurrentValueByIndex.Add(ValueDto.FromObject(SafeStringCurrent(dynProps, i)));
                block.MinByIndex.Add(ValueDto.FromObject(SafeMin(dynProps, i)));
                block.MaxByIndex.Add(ValueDto.FromObject(SafeMax(dynProps, i)));
                // Non-enumerated parameters still get an empty list, so the choice lists stay
                // aligned with the value lists.
                block.EnumeratedChoicesByIndex.Add(enumerated ? BuildChoices(dynProps, i) : new List<ChoiceDto>());
            }
            return block;
        }

        /// <summary>
        /// Passed as the setup argument to every dynamic read in this class.
        /// </summary>
        private const int SETUP = 1;

        /// <summary>
        /// A failed read here turns into null for that index only, and the loop in BuildDynamic
        /// carries on with the next index.
        /// </summary>
        private static object SafeCurrent(IDynamicProps dynProps, int index)
        {
            try { dynProps.GetCurrentValue(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeStringCurrent(IDynamicProps dynProps, int index)
        {
            try { dynProps.GetStringCurrentValue(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeMin(IDynamicProps dynProps, int index)
        {
            try { dynProps.GetMin(SETUP, index, out object o); return o; }
            catch { return null; }
        }
        private static object SafeMax(IDynamicProps dynProps, int index)
        {
            try { dynProps.GetMax(SETUP, index, out object o); return o; }
            catch { return null; }
        }

        /// <summary>
        /// Each enumerator item is converted to a string and passed to Choice.CreateChoice, and
        /// items for which it returns null are skipped. A null enumerator gives an empty list. If
        /// an exception occurs partway through, the choices already added are kept.
        /// </summary>
        private static List<ChoiceDto> BuildChoices(IDynamicProps dynProps, int index)
        {
            var list = new List<ChoiceDto>();
            try
            {
                dynProps.GetEnumeratedValuesList(SETUP, index, out IEnumerator e);
                if (e == null) return list;
                while (e.MoveNext())
                {
                    var c = Choice.CreateChoice(e.Current?.ToString() ?? string.Empty);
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
        /// <summary>
        /// Both an exception and a null value produce an empty string.
        /// </summary>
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
