/*
 * Holds fixed, in-memory tables that give text for each bit of several drive parameters, in two
 * parameter sets: P400 and P600. Each table row is an Entry keyed by parameter number. Parameters
 * 1600 and 1603 hold a separate bit list for each ControlWordProfile. The other parameters (1660,
 * 1666, 1671 and 1694 to 1696, only in P400) hold one list that serves every profile. Every bit is
 * a BitInfo with a low-state label, a high-state label and an HTML explanation, built mostly
 * through the B helper. Both tables are created once, when the static class is first used, and are
 * then shared by every caller.
 */
using System.Collections.Generic;

namespace DriveManagerCtrl.Source {
    using static StatusPluginModel.ParameterInfo;

    /// <summary>
    /// Static declaration of the P400 (1600, 1603, 1660, 1666, 1671, 1694..1696) and P600 (1600, 1603) parameter definitions.
    /// Parameters 1600 and 1603 are profile-specific and carry a per-profile
    /// dictionary of BitInfo lists; all other parameters are shared across profiles.
    /// </summary>
    internal static class StatusPluginData {
        /// <summary>
        /// Builds one BitInfo from its three texts using an object initializer. Each argument goes
        /// straight to the matching property, with no trimming or checks. For example, B("DC
        /// brake", "Ramp", html) gives LowValueText "DC brake" and HighValueText "Ramp", so a bit
        /// that is 0 reads "DC brake" and a bit that is 1 reads "Ramp". Low may be null; the
        /// single-state bits of 1660, 1666 and 1671 pass null because they only name the active
        /// state. The explanation cannot be null, but it can be just line breaks and tabs, as for
        /// the FcMotion bits and most status bits, which means there is no explanation to show.
        /// </summary>
        private static BitInfo B(string? low, string? high, string explanation) =>
            new() { LowValueText = low, HighValueText = high, ExplanationText = explanation };

        // ---------------------------------------------------------------- P400

        public static readonly List<Entry> P400 = new() {
            new Entry(
                1600,
                new Dictionary<ControlWordProfile, List<BitInfo>> {
                    [ControlWordProfile.FcProfile] = new() {
                        B("Reference value", "External selection LSB", "\r\n<p><strong>Bits 00/01</strong></p><p style=\"color: #5e9ca0;\"><span style=\"color: #000000;\">Bits 00 and 01 are used to select between the 4 reference values, which are pre-programmed in 3-10 Preset Reference according to table.</span></p>\r\n<table style=\"height: 174px; float: left; width:100%;\" border=\"0\">\r\n<tbody>\r\n<tr>\r\n<td><strong>Programmed ref.<br />value</strong></td>\r\n<td><strong>Parameter</strong></td>\r\n<td><strong>Bit 01</strong></td>\r\n<td><strong>Bit 02</strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>3-10 Preset<br />Reference [0]</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [1]</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [2]</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>3-10 Preset<br />Reference [3]</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<br /><p><br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Make a selection in 8-56 Preset Reference Select to define</strong><br /><strong>how Bit 00/01 gates with the corresponding function on</strong><br /><strong>the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Reference value", "External selection MSB", "\r\n<p><strong>Bits 00/01</strong></p><p style=\"color: #5e9ca0;\"><span style=\"color: #000000;\">Bits 00 and 01 are used to select between the 4 reference values, which are pre-programmed in 3-10 Preset Reference according to table.</span></p>\r\n<table style=\"height: 174px; float: left; width:100%;\" border=\"0\">\r\n<tbody>\r\n<tr>\r\n<td><strong>Programmed ref.<br />value</strong></td>\r\n<td><strong>Parameter</strong></td>\r\n<td><strong>Bit 01</strong></td>\r\n<td><strong>Bit 02</strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>3-10 Preset<br />Reference [0]</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [1]</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [2]</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>3-10 Preset<br />Reference [3]</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<br /><p><br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Make a selection in 8-56 Preset Reference Select to define</strong><br /><strong>how Bit 00/01 gates with the corresponding function on</strong><br /><strong>the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("DC brake", "Ramp", "\r\n<p><strong>Bit 02, DC brake</strong><br />Bit 02 = '0' leads to DC braking and stop.<br />Set braking current and duration in <em>2-01 DC Brake Current</em><br />and <em>2-02 DC Braking Time</em>.<br />Bit 02 = '1' leads to ramping.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "No coasting", "\r\n<p><strong>Bit 03, Coasting</strong><br />Bit 03 = '0': The frequency converter immediately \"lets go\"<br />of the motor, (the output transistors are \"shut off\") and it<br />coasts to a standstill.<br />Bit 03 = '1': The frequency converter starts the motor, if<br />the other starting conditions are met.<br />Make a selection in 8-50 Coasting Select to define how Bit<br />03 gates with the corresponding function on a digital<br />input.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Quick stop", "Ramp", "\r\n<p><strong>Bit 04, Quick stop</strong><br />Bit 04 = '0': Makes the motor speed ramp down to stop<br />(<em>set in 3-81 Quick Stop Ramp Time</em>).</p>\r\n\t\t\t\t\t\t\t"),
                        B("Hold output frequency", "Use ramp", "\r\n<p><strong>Bit 05, Hold output frequency</strong><br />Bit 05 = '0': The present output frequency (in Hz) freezes.<br />Change the frozen output frequency only with the digital<br />inputs (<em>5-10 Terminal 18 Digital Input to 5-15 Terminal 33</em><br /><em>Digital Input</em>) programmed to <em>Speed up</em> and <em>Slow down</em>.<br /><strong>NOTICE</strong><br /><strong>If Freeze output is active, the frequency converter can</strong><br /><strong>only be stopped by the following:</strong><br /><strong>&bull; Bit 03 Coasting stop</strong><br /><strong>&bull; Bit 02 DC braking</strong><br /><strong>&bull; Digital input (5-10 Terminal 18 Digital Input to</strong><br /><strong>5-15 Terminal 33 Digital Input) programmed to</strong><br /><strong>DC braking, Coasting stop, or Reset and coasting</strong><br /><strong>stop.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start<br /></strong>Bit 06 = '0': Causes a stop and makes the motor speed<br />ramp down to stop via the selected ramp down parameter.<br />Bit 06 = '1': Permits the frequency converter to start the<br />motor, if the other starting conditions are met.<br />Make a selection in <em>8-53 Start Select</em> to define how Bit 06<br />Ramp stop/start gates with the corresponding function on<br />a digital input.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, Reset</strong><br />Bit 07 = '0': No reset. Bit 07 = '1': Resets a trip. Reset is<br />activated on the signal&rsquo;s leading edge, i.e. when changing<br />from logic &rsquo;0&rsquo; to logic '1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Jog", "\r\n<p><strong>Bit 08, Jog</strong><br />Bit 08 = &rsquo;1&rsquo;: The output frequency is determined by<br /><em>3-19 Jog Speed [RPM]</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp 1", "Ramp 2", "\r\n<p><strong>Bit 09, Selection of ramp 1/2</strong><br />Bit 09 = '0': Ramp 1 is active (<em>3-41 Ramp 1 Ramp Up Time</em><br /><em>to 3-42 Ramp 1 Ramp Down Time</em>). Bit 09 = '1': Ramp 2<br />(<em>3-51 Ramp 2 Ramp Up Time to 3-52 Ramp 2 Ramp Down</em><br /><em>Time</em>) is active.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Data invalid", "Data valid", "\r\n<p><strong>Bit 10, Data not valid/Data valid</strong><br />Tells the frequency converter whether to use or ignore the<br />control word.<br />Bit 10 = '0': The control word is ignored. Bit 10 = '1': The<br />control word is used. This function is relevant because the<br />telegram always contains the control word, regardless of<br />the telegram type. Turn off the control word, if it should<br />not be used when updating or reading parameters.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Relay 01 active", "\r\n<p><strong>Bit 11, Relay 01</strong><br />Bit 11 = '0': Relay not activated.<br />Bit 11 = '1': Relay 01 activated provided that <em>Control word</em><br /><em>bit 11</em> is selected in <em>5-40 Function Relay</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Relay 02 active", "\r\n<p><strong>Bit 12, Relay 04</strong><br />Bit 12 = '0': Relay 04 is not activated.<br />Bit 12 = '1': Relay 04 is activated provided that <em>Control</em><br /><em>word bit 12</em> is selected in <em>5-40 Function Relay</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection LSB", "\r\n<p><strong>Bit 13/14, Selection of set-up</strong><br /><br />Use bits 13 and 14 to select from the 4 menu set-ups<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<p>The function is only possible when <em>Multi Set-Ups</em> is selected<br />in <em>0-10 Active Set-up</em>.<br />Make a selection in <em>8-55 Set-up Select</em> to define how Bit<br />13/14 gates with the corresponding function on the digital<br />inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection MSB", "\r\n<p><strong>Bit 13/14, Selection of set-up</strong><br /><br />Use bits 13 and 14 to select from the 4 menu set-ups<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<p>The function is only possible when <em>Multi Set-Ups</em> is selected<br />in <em>0-10 Active Set-up</em>.<br />Make a selection in <em>8-55 Set-up Select</em> to define how Bit<br />13/14 gates with the corresponding function on the digital<br />inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reverse", "\r\n<p><strong>Bit 15 Reverse</strong><br />Bit 15 = '0': No reversing.<br />Bit 15 = '1': Reversing. In the default setting, reversing is set to digital in <em>8-54 Reversing Select</em>. Bit 15 causes reversing only when Ser. communication, Logic or or Logic and is selected.</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.ProfiDrive] = new() {
                        B("OFF 1", "ON 1", "\r\n<p><strong>Bit 00, OFF 1/ON 1</strong><br />Normal ramp stops using the ramp times of the actual selected ramp<br />Bit 00=\"0\" leads to the stop and activation of the output<br />relay 1 or 2 if the output frequency is 0 Hz and if [Relay 123]<br />has been selected in <em>5-40 Function Relay</em>.<br />When bit 0=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 2", "ON 2", "\r\n<p><strong>Bit 01, OFF 2/ON 2</strong><br />Coasting stop<br /> When bit 01=\"0\", a coasting stop and activation of the <br />output relay 1 or 2 occurs if the output frequency is 0 Hz <br />and if [Relay 123] has been selected in <em>5-40 Function Relay</em> <br />When bit 01=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 3", "ON 3", "\r\n<p><strong>Bit 02, OFF 3/ON 3</strong><br />Quick stop using the ramp time of <em>3-81 Quick Stop Ramp Time</em>. <br />When bit 02=\"0\", a quick stop and activation of the<br />output relay 1 or 2 occurs if the output frequency is 0 Hz<br />and if [Relay 123] has been selected in <em>5-40 Function Relay</em>.<br />When bit 02=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "No coasting", "\r\n<p><strong>Bit 03, Coasting/No coasting</strong><br />Coasting stop Bit 03=\"0\" leads to a stop.<br />When bit 03=\"1\", the frequency converter can start if the<br />other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-50 Coasting Select </em>determines how bit 03 <br />is linked with the corresponding function of the<br />digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Quick stop", "Ramp", "\r\n<p><strong>Bit 04, Quick stop/Ramp</strong><br />Quick stop using the ramp time of 3-<em>81 Quick Stop Ramp Time</em>.<br />When bit 04=\"0\", a quick stop occurs.<br />When bit 04=\"1\", the frequency converter can start if the<br />other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-51 Quick Stop Select</em> determines how<br />bit 04 is linked with the corresponding function of the<br />digital inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Hold frequency output ", "Use ramp", "\r\n<p><strong>Bit 05, Hold frequency output/Use ramp</strong><br />When bit 05=\"0\", the current output frequency is being<br />maintained even if the reference value is modified.<br />When bit 05=\"1\", the frequency converter can perform its<br />regulating function again; operation occurs according to<br />the respective reference value.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start<br /></strong><br />Normal ramp stop using the ramp times of the actual<br />ramp as selected. In addition, activation of the output relay<br />01 or 04 if the output frequency is 0 Hz if Relay 123 has<br />been selected in <em>5-40 Function Relay</em>. <br />Bit 06=\"0\" leads to a stop. <br />When bit 06=\"1\", the frequency converter can start if<br />the other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-53 Start Select </em>determines how bit 06<br />is linked with the corresponding function of the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, No function/Reset</strong><br />Reset after switching off.<br />Acknowledges event in fault buffer.<br />When bit 07=\"0\", no reset occurs.<br />When there is a slope change of bit 07 to \"1\", a reset<br />occurs after switching off.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Jog 1 OFF", "Jog 1 ON", "\r\n<p><strong>Bit 08, Jog 1 OFF/ON</strong><br />Activation of the pre-programmed speed in <em>8-90 Bus Jog 1 Speed</em>. <br />JOG 1 is only possible if bit 04=\"0\" and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t"),
                        B("Jog 2 OFF", "Jog 2 ON", "\r\n<p><strong>Bit 09, Jog 2 OFF/ON</strong><br />Activation of the pre-programmed speed in <em>8-91 Bus Jog 2 Speed</em>. <br />JOG 2 is only possible if bit 04=\"0\" and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t"),
                        B("Data invalid", "Data valid", "\r\n<p><strong>Bit 10, Data invalid/valid</strong><br />Is used to tell the frequency converter whether the control<br />word is to be used or ignored.<br />Bit 10=\u201c0\u201d causes the control word to be ignored<br />Bit 10=\u201c1\u201d causes the control word to be used. This<br />function is relevant, because the control word is always<br />contained in the telegram, regardless of which type of<br />telegram is used, that is, it is possible to turn off the<br />control word, if it should not be used for updating or<br />reading parameters.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Slow down", "\r\n<p><strong>Bit 11, No function/Slow down</strong><br /> Is used to reduce the speed reference value by the amount<br />given in <em>3-12 Catch up/slow Down Value </em>value. <br />When bit11=\"0\", no modification of the reference value occurs.<br />When bit 11=\"1\", the reference value is reduced.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Catch up", "\r\n<p><strong>Bit 12, No function/Catch up</strong><br />Is used to increase the speed reference value by the<br />amount given in 3-12 Catch up/slow Down Value.<br />When bit 12=\"0\", no modification of the reference value occurs.<br />When bit 12=\"1\", the reference value is increased<br />If both slowing down and accelerating are activated (bit 11 and 12=\"1\"), <br />slowing down has priority, that is, the speed<br />reference value is reduced.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection LSB", "\r\n<p><strong>Bit 13/14, Set-up selection</strong><br /><br />Bits 13 and 14 are used to select between the 4 parameter<br />set-ups according to Table:<br />\r\nThe function is only possible, if [9] Multi Set-up has been<br />selected in <em>0-10 Active Set-up</em>. The selection in <em>8-55 Set-up Select</em><br /> determines how bits 13 and 14 are linked with the<br />corresponding function of the digital inputs. Changing setup<br />while running is only possible if the set-ups have been<br />linked in <em>0-12 This Set-up Linked to</em>.<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection MSB", "\r\n<p><strong>Bit 13/14, Set-up selection</strong><br /><br />Bits 13 and 14 are used to select between the 4 parameter<br />set-ups according to Table:<br />\r\nThe function is only possible, if [9] Multi Set-up has been<br />selected in <em>0-10 Active Set-up</em>. The selection in <em>8-55 Set-up Select</em><br /> determines how bits 13 and 14 are linked with the<br />corresponding function of the digital inputs. Changing setup<br />while running is only possible if the set-ups have been<br />linked in <em>0-12 This Set-up Linked to</em>.<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reverse", "\r\n<p><strong>Bit 15 Reverse</strong><br />Bit 15=\u201c0\u201d causes no reversing.<br />Bit 15=\u201c1\u201d causes reversing<br />Note: In the factory setting reversing is set to <em>digital</em> in<br /><em>8-54 Reversing Select</em></p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Bit 15 causes reversing only when <em>Ser. communication</em>,<br /><em>Logic or</em> or <em>Logic and</em> is selected.</strong></p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.FcMotion] = new() {
                        B("Preset reference LSB", "-", "\r\n\r\n\t\t\t\t\t\t\t"),
                        B("Preset reference MSB", ".", "\r\n\t\t\t\t\t\t\t"),
                        B("Preset reference EXB", "-", "\r\n\t\t\t\t\t\t\t"),
                        B("Coast stop", "No coast stop", "\r\n\t\t\t\t\t\t\t"),
                        B("Quick stop", "No Quick stop", "\r\n\t\t\t\t\t\t\t"),
                        B("No reference", "Enable reference", "\r\n\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n\t\t\t\t\t\t\t"),
                        B("No reset", "Reset", "\r\n\t\t\t\t\t\t\t"),
                        B("No Jog", "Jog", "\r\n\t\t\t\t\t\t\t"),
                        B("Absolute", "Relative", "\r\n\t\t\t\t\t\t\t"),
                        B("Data not valid", "Data valid", "\r\n\t\t\t\t\t\t\t"),
                        B("No homing", "Start homing", "\r\n\t\t\t\t\t\t\t"),
                        B("No touch", "Activate touch", "\r\n\t\t\t\t\t\t\t"),
                        B("Setup select LSB", "-", "\r\n\t\t\t\t\t\t\t"),
                        B("Setup select MSB", "-", "\r\n\t\t\t\t\t\t\t"),
                        B("No reversing", "Reversing", "\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.CanOpenDsp402] = new() {
                        B("Switch off", "Switch on", "\r\n<p><strong>Bit 00, Switch OFF/ON</strong><br />Bit 00=\"0\" executes transition 2, 6 or 8.<br />Bit 00=\"1\" executes transition 3.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable voltage", "Enable voltage", "\r\n<p><strong>Bit 01, Disable/Enable Voltage</strong><br />Bit 01=\"0\" executes transition 9, 10 or 12.<br />Bit 01=\"1\" enables voltage.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Quick stop", "Run", "\r\n<p><strong>Bit 02, Quick stop/Run</strong><br />Bit 02=\"0\" executes transition 7, 10 or 11.<br />Bit 02=\"1\" quick stop not active.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable operation", "Enable operation", "\r\n<p><strong>Bit 03, Disable/enable Operation</strong><br />Bit 03=\"0\" executes transition 5.<br />Bit 03=\"1\" enables operation.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable ramp", "Enable ramp", "\r\n<p><strong>Bit 04, Quick-stop/ramp</strong><br />Bit 04=\"0\" executes transition 7 or 11, Quick stop.<br />Bit 04=\"1\" enables ramp.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Freeze", "Run enable", "\r\n<p><strong>Bit 05, Freeze output frequency/run enable</strong><br />Bit 05=\"0\" the given output frequency is maintained even if the reference is changed.<br />Bit 05=\"1\" the frequency converter is again able to regulate, and the given reference is followed.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start</strong><br />Bit 06=\"0\" the frequency converter controls the motor down to stop.<br />Bit 06=\"1\" gives a start command to the frequency converter.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, No function/reset</strong><br />Reset of trip.<br />Bit 07=\"0\" there is no reset.<br />Bit 07=\"1\" a trip is reset.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 08</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 09</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 10</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Jog 1 OFF", "Jog 1 ON", "\r\n<p><strong>Bit 11, Jog 1 OFF/ON</strong><br />Activation of pre-programmed speed in parameter 8-90 Bus Jog 1 Speed.<br />JOG 1 is only possible if Bit 04=\"0\", and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 12</strong><br />Dorrevia reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Setup select (LSB)", "Setup select (LSB)", "\r\n<p><strong>Bits 13/14, Selection of Setup</strong><br />Bits 13 and 14 are used for selecting among the four menu set-ups.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Setup select (MSB)", "Setup select (MSB)", "\r\n<p><strong>Bits 13/14, Selection of Setup</strong><br />Bits 13 and 14 are used for selecting among the four menu set-ups.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Forward", "Reversing", "\r\n<p><strong>Bit 15, Forward/reversing</strong><br />Bit 15=\"0\" no reversing.<br />Bit 15=\"1\" reversing.<br />In factory setting reversing is set to [digital] in parameter 8-54 Reversing Select.</p>\r\n\t\t\t\t\t\t\t\t"),
                    },
                }
            ),

            new Entry(
                1603,
                new Dictionary<ControlWordProfile, List<BitInfo>> {
                    [ControlWordProfile.FcProfile] = new() {
                        B("Control not ready", "Control ready", "\r\n<p><strong>Bit 00, Control not ready/ready<br /></strong>Bit 00 = \u20190\u2019: The frequency converter trips.<br />Bit 00 = \u20191\u2019: The frequency converter controls are ready but<br />the power component does not necessarily receive any<br />power supply (in case of external 24 V supply to controls)</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive not ready", "Drive ready", "\r\n<p><strong>Bit 01, Drive ready</strong><br /> Bit 01 = \u20191\u2019: The frequency converter is ready for operation<br />but the coasting command is active via the digital inputs<br />or via serial communication.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "Enable", "\r\n<p><strong>Bit 02, Coasting stop</strong><br />Bit 02 = \u20190\u2019: The frequency converter releases the motor.<br />Bit 02 = \u20191\u2019: The frequency converter starts the motor with<br />a start command.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip", "\r\n<p><strong>Bit 03, No error/Trip</strong><br />Bit 03='0' : The frequency converter is not in fault mode.<br />Bit 03 = \u20191\u2019: The frequency converter trips. To re-establish<br />operation, enter [Reset].</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Error (no trip)", "\r\n<p><strong>Bit 04, No error/error (no trip)</strong><br />Bit 04 = \u20190\u2019: The frequency converter is not in fault mode.<br />Bit 04 = \u201c1\u201d: The frequency converter shows an error but<br />does not trip.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Reserved", " - ", "\r\n<p><strong>Bit 05, Not used</strong><br />Bit 05 is not used in the status word.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Triplock", "\r\n<p><strong>Bit 06, No error/triplock</strong><br />Bit 06 = \u20190\u2019: The frequency converter is not in fault mode.<br />Bit 06 = \u201c1\u201d: The frequency converter is tripped and locked</p>\r\n\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=&ldquo;0&rdquo; means that there are no warnings.<br />Bit 07=&ldquo;1&rdquo; means that a warning has occurred.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Speed \u2260 reference", "Speed=reference", "\r\n<p><strong>Bit 08, Speed&ne;reference/Speed=reference</strong><br />Bit 08 = \u20190\u2019: The motor is running, but the present speed is<br />different from the preset speed reference. It might e.g. be<br />the case when the speed ramps up/down during start/stop.<br />Bit 08 = \u20191\u2019: The motor speed matches the preset speed reference.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Local operation", "Bus control", "\r\n<p><strong>Bit 09, Local operation/Bus control</strong><br />Bit 09 = \u20190\u2019: [STOP/RESET] is activated on the control unit<br />or <em>Local control</em> in <em>3-13 Reference Site</em> is selected. Control<br />via serial communication is not possible.<br />Bit 09 = \u20191\u2019 It is possible to control the frequency converter<br />via the fieldbus/serial communication.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Out of frequency limit", "Frequency limit OK", "\r\n<p><strong>Bit 10, Out of frequency limit</strong><br /> Bit 10 = \u20190\u2019: The output frequency has reached the value in<br /><em>4-11 Motor Speed Low Limit [RPM]</em> or <em>4-13 Motor Speed High Limit [RPM]</em>.<br />Bit 10 = \"1\": The output frequency is within the defined limits</p>\r\n\t\t\t\t\t\t\t"),
                        B("No operation", "In operation", "\r\n<p><strong>Bit 11, No operation/Operation</strong><br />Bit 11 = \u20190\u2019: The motor is not running.<br />Bit 11 = \u20191\u2019: The frequency converter has a start signal or<br />the output frequency is greater than 0 Hz.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive OK", "Stopped, autostart", "\r\n<p><strong>Bit 12, Drive OK/Stopped, autostart</strong><br />Bit 12='0', There is no temporary overtemperature on the inverter.<br />Bit 12 = \u20191\u2019: The inverter stops because of overtemperature,<br />but the unit does not trip and resumes operation once the<br />overtemperature stops.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Voltage OK", "Voltage exceeded", "\r\n<p><strong>Bit 13, Voltage OK/Voltage exceeded</strong><br />Bit 13 = \u20190\u2019: There are no voltage warnings.<br />Bit 13 = \u20191\u2019: The DC-voltage in the frequency converter\u2019s<br />intermediate circuit is too low or too high.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Torque OK", "Torque exceeded", "\r\n<p><strong>Bit 14, Torque OK/Torque exceeded</strong><br />Bit 14 = \u20190\u2019: The motor current is lower than the torque<br />limit selected in <em>4-18 Current Limit</em>.<br />Bit 14 = \u20191\u2019: The torque limit in <em>4-18 Current Limit</em> is<br /><em>exceeded</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Timer OK", "Timer exceeded", "\r\n<p><strong>Bit 15, Timer OK/Timer exceeded</strong><br />Bit 15 = \u20190\u2019: The timers for motor thermal protection and<br />thermal protection are not exceeded 100%.<br />Bit 15 = \u20191\u2019: One of the timers exceeds 100%.</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.ProfiDrive] = new() {
                        B("Control not ready", "Control ready", "\r\n<p><strong>Bit 00, Control not ready/ready<br /></strong>When bit 00='0', bit 00, 01 or 02 of the control word is '0'<br />(OFF 1, OFF 2 or OFF 3) - or the frequency converter is<br />switched off (trip).<br />When bit 00='1', the frequency converter control is ready,<br />but there is not necessarily power supply to the unit<br />present (in the event of external 24 V supply of the control<br />system).</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive not ready", "Drive ready", "\r\n<p><strong>Bit 01, VLT not ready/ready</strong><br />Same significance as bit 00, however, there is a supply of<br />the power unit. The frequency converter is ready when it<br />receives the necessary start signals.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "Enable", "\r\n<p><strong>Bit 02, Coasting/Enable</strong><br />When bit 02='0', bit 00, 01 or 02 of the control word is '0'<br />(OFF 1, OFF 2 or OFF 3 or coasting) - or the frequency<br />converter is switched off (trip).<br />When bit 02='1', bit 00, 01 or 02 of the control word is<br />'1'; the frequency converter has not tripped.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip", "\r\n<p><strong>Bit 03, No error/Trip</strong><br />When bit 03='0', no error condition of the frequency<br />converter exists.<br />When bit 03='1', the frequency converter has tripped and<br />requires a reset signal before it can start.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 2", "ON 2", "\r\n<p><strong>Bit 04, ON 2/OFF 2</strong><br />When bit 01 of the control word is '0', then bit 04='0'.<br />When bit 01 of the control word is '1', then bit 04='1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 3", "ON 3", "\r\n<p><strong>Bit 05, ON 3/OFF 3</strong><br />When bit 02 of the control word is '0', then bit 05='0'.<br />When bit 02 of the control word is '1', then bit 05='1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Start possible", "Start not possible", "\r\n<p><strong>Bit 06, Start possible/Start not possible</strong><br />If PROFIdrive has been selected in <em>8-10 Control Word Profile</em>,<br />bit 06 is '1' after a switch-off acknowledgment, after<br />activation of OFF2 or OFF3, and after switching on the<br />mains voltage. Start not possible is reset, with bit 00 of the<br />control word being set to '0' and bit 01, 02 and 10 being<br />set to '1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=&ldquo;0&rdquo; means that there are no warnings.<br />Bit 07=&ldquo;1&rdquo; means that a warning has occurred.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Speed \u2260 reference", "Speed=reference", "\r\n<p><strong>Bit 08, Speed&ne;reference/Speed=reference</strong><br />When bit 08='0', the current speed of the motor deviates<br />from the set speed reference value. This may occur, for<br />example, when the speed is being changed during start/<br />stop through ramp up/down.<br />When bit 08='1', the current speed of the motor<br />corresponds to the set speed reference value.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Local operation", "Bus control", "\r\n<p><strong>Bit 09, Local operation/Bus control</strong><br />Bit 09='0' indicates that the frequency converter has been<br />stopped with [Stop] on the LCP, or that [Linked to hand]<br />or [Local] has been selected in <em>3-13 Reference Site</em>.<br />When bit 09='1', the frequency converter can be<br />controlled through the serial interface.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Out of frequency limit", "Frequency limit ok", "\r\n<p><strong>Bit 10, Out of frequency limit/Frequency limit OK</strong><br />When bit 10='0', the output frequency is outside the limits<br />set in 4-52 Warning Speed Low and 4-53 Warning Speed<br />High.<br />When bit 10='1', the output frequency is within the<br />indicated limits.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No operation", "In operation", "\r\n<p><strong>Bit 11, No operation/Operation</strong><br />When bit 11='0', the motor does not turn.<br />When bit 11='1', the frequency converter has a start<br />signal, or the output frequency is higher than 0 Hz.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive OK", "Stopped, autostart", "\r\n<p><strong>Bit 12, Drive OK/Stopped, autostart</strong><br />When bit 12='0', there is no temporary overloading of the<br />inverter.<br />When bit 12='1', the inverter has stopped due to<br />overloading. However, the frequency converter has not<br />switched off (trip) and starts again after the overloading<br />has ended.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Voltage OK", "Voltage exceeded", "\r\n<p><strong>Bit 13, Voltage OK/Voltage exceeded</strong><br />When bit 13='0', the voltage limits of the frequency<br />converter are not exceeded.<br />When bit 13='1', the direct voltage in the intermediate<br />circuit of the frequency converter is too low or too high.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Torque OK", "Torque exceeded", "\r\n<p><strong>Bit 14, Torque OK/Torque exceeded</strong><br />When bit 14='0', the motor torque is below the limit<br />selected in <em>4-16 Torque Limit Motor Mode</em> and<em> 4-17 Torque</em><br /><em>Limit Generator Mode</em>.<br />When bit 14='1', the limit selected in <em>4-16 Torque Limit</em><br /><em>Motor Mode</em> or <em>4-17 Torque Limit Generator Mode</em> is<br />exceeded.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Timer OK", "Timer exceeded", "\r\n<p><strong>Bit 15, Timer OK/Timer exceeded</strong><br />When bit 15='0', the timers for the thermal motor<br />protection and thermal frequency converter protection<br />have not exceeded 100%.<br />When bit 15='1', one of the timers has exceeded 100%.<br />RS-485 Installation and Set... VLT&reg; AutomationDrive FC 301/FC 302 Design Guide, 0.25-75 kW<br />MG33BF02</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.FcMotion] = new() {
                        B("Control not ready", "Control ready", "\r\n\t\t\t\t\t\t\t"),
                        B("Frequency converter not ready", "Frequency converter ready", "\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "Enable", "\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip", "\r\n\t\t\t\t\t\t\t"),
                        B("Not homed", "Home done", "\r\n\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip lock", "\r\n\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n\t\t\t\t\t\t\t"),
                        B("Not on target position", "Target position reached", "\r\n\t\t\t\t\t\t\t"),
                        B("Local operation", "Bus control", "\r\n\t\t\t\t\t\t\t"),
                        B("Out of frequency limit", "Frequency limit OK", "\r\n\t\t\t\t\t\t\t"),
                        B("No operation", "In operation", "\r\n\t\t\t\t\t\t\t"),
                        B("Frequency converter OK", "Stopped, auto start", "\r\n\t\t\t\t\t\t\t"),
                        B("Voltage OK", "Voltage exceeded", "\r\n\t\t\t\t\t\t\t"),
                        B("Torque OK", "Torque exceeded", "\r\n\t\t\t\t\t\t\t"),
                        B("Timer OK", "Timer exceeded", "\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.CanOpenDsp402] = new() {
                        B("Not ready to switch ON", "Ready to switch ON", "\r\n<p><strong>Bit 00, Not ready to switch on/Ready to switch on</strong><br />Bit 00=\"0\" state less than \"Ready to switch on\".<br />Bit 00=\"1\" state at least = \"Ready to Switch on\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Switched OFF", "Switched ON", "\r\n<p><strong>Bit 01, Switch off/Switch on</strong><br />Bit 01=\"0\" state less than \"Switched on\".<br />Bit 01=\"1\" state at least = \"Switched on\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Operation disabled", "Operation enabled", "\r\n<p><strong>Bit 02, Operation disable/Operation enable</strong><br />Bit 02=\"0\" state less than \"Operation enable\".<br />Bit 02=\"1\" state at least = \"Operation enable\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No malfunction", "Malfunction", "\r\n<p><strong>Bit 03, No fault/trip</strong><br />Bit 03=\"0\" the frequency converter is not in a fault condition.<br />Bit 03=\"1\" the frequency converter has tripped and needs a reset signal to run.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Voltage disabled", "Voltage enabled", "\r\n<p><strong>Bit 04, Voltage disable/Voltage enable</strong><br />Bit 04=\"0\" control word bit 01=\"1\".<br />Bit 04=\"1\" control word bit 01=\"0\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Quick stop", "Run", "\r\n<p><strong>Bit 05, Quick stop/Run</strong><br />Bit 05=\"0\" control word bit 02=\"1\".<br />Bit 05=\"1\" control word bit 02=\"0\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Switch on disable", "Switch on enable", "\r\n<p><strong>Bit 06, Start enable/Start disable</strong><br />Bit 06=\"0\" state is not \"Switch on disable\".<br />Bit 06=\"1\" state = \"Switch on enable\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=\"0\" no warning situation.<br />Bit 07=\"1\" a warning has occurred.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 08</strong><br />Dorrevia reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Remote disabled", "Remote enabled", "\r\n<p><strong>Bit 09, Remote disable/Remote enable</strong><br />Bit 09=\"0\" the frequency converter has been stopped with the stop key on the LCP, or [Local] has been selected in parameter 3-13 Reference Site.<br />Bit 09=\"1\" it is possible to control the frequency converter via the serial port.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Set point not reached", "Set point reached", "\r\n<p><strong>Bit 10, Set point not reached/Set point reached</strong><br />Bit 10=\"0\" the actual motor speed is different from the speed reference set. This situation can occur while the speed is ramped up/down during start/stop.<br />Bit 10=\"1\" the present motor speed equals the speed reference set.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Speed limit not active", "Speed limit active", "\r\n<p><strong>Bit 11, Speed limit not active/speed limit active</strong><br />Bit 11=\"0\" the output frequency is out of the range set in parameters 4-11/4-12 Motor Speed Low Limit or 4-13/4-14 Motor Speed High Limit.<br />Bit 11=\"1\" the output frequency is within the mentioned range.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 12</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 13</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Not running", "Running", "\r\n<p><strong>Bit 14, Running/Not running</strong><br />Bit 14=\"0\" the motor is not running.<br />Bit 14=\"1\" the frequency converter has a valid start signal or the output frequency is greater than 0 Hz.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 15</strong><br />Dorrevia reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                    },
                }
            ),

            new Entry(
                1660,
                new List<BitInfo> {
                    B(null, "Digital input terminal 33", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 32", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 29", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 27", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 19", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 18", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Digital input terminal 37", "\r\n\t\t\t\t\t\t\t<p>Digital input terminal 37 works as an inverse function. This means that if Bit 6 is displayed as active (green), the signal on DI37 is actually \u201clow\u201d, so there is no signal present on the input and STO is active.</p>\r\n\t\t\t\t\t\t\t"),
                    B(null, "VLT\u00ae MCB 101 GPIO terminal X30/4", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "VLT\u00ae MCB 101 GPIO terminal X30/3", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "VLT\u00ae MCB 101 GPIO terminal X30/2", "\r\n\t\t\t\t\t\t\t"),
                }
            ),

            new Entry(
                1666,
                new List<BitInfo> {
                    B(null, "VLT\u00ae MCB 101 GPIO terminal X30/7", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "VLT\u00ae MCB 101 GPIO terminal X30/6", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Terminal 29 (P.5-02 must be Output)", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Terminal 27 (P.5-01 must be Output)", "\r\n\t\t\t\t\t\t\t"),
                }
            ),

            new Entry(
                1671,
                new List<BitInfo> {
                    B(null, "OptionB card relay 09", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "OptionB card relay 08", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "OptionB card relay 07", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Power card relay 02", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Power card relay 01", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Reserved", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Reserved", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Reserved", "\r\n\t\t\t\t\t\t\t"),
                    B(null, "Reserved", "\r\n\t\t\t\t\t\t\t"),
                }
            ),

            new Entry(
                1694,
                new List<BitInfo> {
                new BitInfo { LowValueText = null, HighValueText = "Ramping", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "AMA running", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start CW/CCW", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Slow down", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Catch up", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Feedback high", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Feedback low", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Output current high", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Output current low", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Output frequency high", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Output frequency low", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Brake check OK", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Braking max", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Braking", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Out of speed range", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "OVC active", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "AC brake", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Password Timelock", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Password Protection", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reference high", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reference low", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Local Ref./Remote Ref", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Protection mode notification", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Protection mode", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                }
            ),

            new Entry(
                1695,
                new List<BitInfo> {
                new BitInfo { LowValueText = null, HighValueText = "Off", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Hand / Auto (1/0)", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Not used", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Not used", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Not used", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Relay 123 active", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start Prevented", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Control ready", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Drive ready", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Quick Stop", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "DC Brake", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Stop", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Standby", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Freeze Output Request", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Freeze Output", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Jog Request", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Jog", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start Request", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start Applied", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Start Delay", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Sleep", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Sleep Boost", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Running", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Bypass", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Fire Mode", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                }
            ),

            new Entry(
                1696,
                new List<BitInfo> {
                new BitInfo { LowValueText = null, HighValueText = "Motor bearings", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Pump bearings", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Fan bearings", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Valve", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Pressure transmitter", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Flow transmitter", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Temperature transmitter", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Pump seals", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Fan belt", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Filter", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Drive cooling fan", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Drive system health check", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Warranty", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 0", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 1", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 2", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 3", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 4", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Maintenance Text 5", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                new BitInfo { LowValueText = null, HighValueText = "Reserved", ExplanationText = "\r\n\t\t\t\t\t\t\t"  },
                }
            ),
        };

        // ---------------------------------------------------------------- P600

        public static readonly List<Entry> P600 = new() {
            new Entry(
                1600,
                new Dictionary<ControlWordProfile, List<BitInfo>> {
                    [ControlWordProfile.FcProfile] = new() {
                        B("Preset Reference LSB=0", "Preset Reference LSB=1", "\r\n<p><strong>Bits 00/01</strong></p><p style=\"color: #5e9ca0;\"><span style=\"color: #000000;\">Bits 00 and 01 are used to select between the 4 reference values, which are pre-programmed in 3-10 Preset Reference according to table.</span></p>\r\n<table style=\"height: 174px; float: left; width:100%;\" border=\"0\">\r\n<tbody>\r\n<tr>\r\n<td><strong>Programmed ref.<br />value</strong></td>\r\n<td><strong>Parameter</strong></td>\r\n<td><strong>Bit 01</strong></td>\r\n<td><strong>Bit 02</strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>3-10 Preset<br />Reference [0]</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [1]</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [2]</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>3-10 Preset<br />Reference [3]</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<br /><p><br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Make a selection in 8-56 Preset Reference Select to define</strong><br /><strong>how Bit 00/01 gates with the corresponding function on</strong><br /><strong>the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Preset Reference MSB=0", "Preset Reference MSB=1", "\r\n<p><strong>Bits 00/01</strong></p><p style=\"color: #5e9ca0;\"><span style=\"color: #000000;\">Bits 00 and 01 are used to select between the 4 reference values, which are pre-programmed in 3-10 Preset Reference according to table.</span></p>\r\n<table style=\"height: 174px; float: left; width:100%;\" border=\"0\">\r\n<tbody>\r\n<tr>\r\n<td><strong>Programmed ref.<br />value</strong></td>\r\n<td><strong>Parameter</strong></td>\r\n<td><strong>Bit 01</strong></td>\r\n<td><strong>Bit 02</strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>3-10 Preset<br />Reference [0]</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [1]</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>3-10 Preset<br />Reference [2]</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>3-10 Preset<br />Reference [3]</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<br /><p><br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Make a selection in 8-56 Preset Reference Select to define</strong><br /><strong>how Bit 00/01 gates with the corresponding function on</strong><br /><strong>the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("DC brake", "No Function", "\r\n<p><strong>Bit 02, DC brake</strong><br />Bit 02 = '0' leads to DC braking and stop.<br />Set braking current and duration in <em>2-01 DC Brake Current</em><br />and <em>2-02 DC Braking Time</em>.<br />Bit 02 = '1' leads to ramping.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "No coasting", "\r\n<p><strong>Bit 03, Coasting</strong><br />Bit 03 = '0': The frequency converter immediately \"lets go\"<br />of the motor, (the output transistors are \"shut off\") and it<br />coasts to a standstill.<br />Bit 03 = '1': The frequency converter starts the motor, if<br />the other starting conditions are met.<br />Make a selection in 8-50 Coasting Select to define how Bit<br />03 gates with the corresponding function on a digital<br />input.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Quick stop", "Ramp", "\r\n<p><strong>Bit 04, Quick stop</strong><br />Bit 04 = '0': Makes the motor speed ramp down to stop<br />(<em>set in 3-81 Quick Stop Ramp Time</em>).</p>\r\n\t\t\t\t\t\t\t"),
                        B("Freeze output frequency", "Ramp enable", "\r\n<p><strong>Bit 05, Hold output frequency</strong><br />Bit 05 = '0': The present output frequency (in Hz) freezes.<br />Change the frozen output frequency only with the digital<br />inputs (<em>5-10 Terminal 18 Digital Input to 5-15 Terminal 33</em><br /><em>Digital Input</em>) programmed to <em>Speed up</em> and <em>Slow down</em>.<br /><strong>NOTICE</strong><br /><strong>If Freeze output is active, the frequency converter can</strong><br /><strong>only be stopped by the following:</strong><br /><strong>&bull; Bit 03 Coasting stop</strong><br /><strong>&bull; Bit 02 DC braking</strong><br /><strong>&bull; Digital input (5-10 Terminal 18 Digital Input to</strong><br /><strong>5-15 Terminal 33 Digital Input) programmed to</strong><br /><strong>DC braking, Coasting stop, or Reset and coasting</strong><br /><strong>stop.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start<br /></strong>Bit 06 = '0': Causes a stop and makes the motor speed<br />ramp down to stop via the selected ramp down parameter.<br />Bit 06 = '1': Permits the frequency converter to start the<br />motor, if the other starting conditions are met.<br />Make a selection in <em>8-53 Start Select</em> to define how Bit 06<br />Ramp stop/start gates with the corresponding function on<br />a digital input.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, Reset</strong><br />Bit 07 = '0': No reset. Bit 07 = '1': Resets a trip. Reset is<br />activated on the signal&rsquo;s leading edge, i.e. when changing<br />from logic &rsquo;0&rsquo; to logic '1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Jog", "\r\n<p><strong>Bit 08, Jog</strong><br />Bit 08 = &rsquo;1&rsquo;: The output frequency is determined by<br /><em>3-19 Jog Speed [RPM]</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp 1", "Ramp 2", "\r\n<p><strong>Bit 09, Selection of ramp 1/2</strong><br />Bit 09 = '0': Ramp 1 is active (<em>3-41 Ramp 1 Ramp Up Time</em><br /><em>to 3-42 Ramp 1 Ramp Down Time</em>). Bit 09 = '1': Ramp 2<br />(<em>3-51 Ramp 2 Ramp Up Time to 3-52 Ramp 2 Ramp Down</em><br /><em>Time</em>) is active.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Data invalid", "Data valid", "\r\n<p><strong>Bit 10, Data not valid/Data valid</strong><br />Tells the frequency converter whether to use or ignore the<br />control word.<br />Bit 10 = '0': The control word is ignored. Bit 10 = '1': The<br />control word is used. This function is relevant because the<br />telegram always contains the control word, regardless of<br />the telegram type. Turn off the control word, if it should<br />not be used when updating or reading parameters.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Relay 01 active", "\r\n<p><strong>Bit 11, Relay 01</strong><br />Bit 11 = '0': Relay not activated.<br />Bit 11 = '1': Relay 01 activated provided that <em>Control word</em><br /><em>bit 11</em> is selected in <em>5-40 Function Relay</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Relay 02 active", "\r\n<p><strong>Bit 12, Relay 04</strong><br />Bit 12 = '0': Relay 04 is not activated.<br />Bit 12 = '1': Relay 04 is activated provided that <em>Control</em><br /><em>word bit 12</em> is selected in <em>5-40 Function Relay</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection LSB", "\r\n<p><strong>Bit 13/14, Selection of set-up</strong><br /><br />Use bits 13 and 14 to select from the 4 menu set-ups<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<p>The function is only possible when <em>Multi Set-Ups</em> is selected<br />in <em>0-10 Active Set-up</em>.<br />Make a selection in <em>8-55 Set-up Select</em> to define how Bit<br />13/14 gates with the corresponding function on the digital<br />inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection MSB", "\r\n<p><strong>Bit 13/14, Selection of set-up</strong><br /><br />Use bits 13 and 14 to select from the 4 menu set-ups<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n<p>The function is only possible when <em>Multi Set-Ups</em> is selected<br />in <em>0-10 Active Set-up</em>.<br />Make a selection in <em>8-55 Set-up Select</em> to define how Bit<br />13/14 gates with the corresponding function on the digital<br />inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reverse", "\r\n<p><strong>Bit 15 Reverse</strong><br />Bit 15 = '0': No reversing.<br />Bit 15 = '1': Reversing. In the default setting, reversing is set to digital in <em>8-54 Reversing Select</em>. Bit 15 causes reversing only when Ser. communication, Logic or or Logic and is selected.</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.ProfiDrive] = new() {
                        B("OFF 1", "ON 1", "\r\n<p><strong>Bit 00, OFF 1/ON 1</strong><br />Normal ramp stops using the ramp times of the actual selected ramp<br />Bit 00=\"0\" leads to the stop and activation of the output<br />relay 1 or 2 if the output frequency is 0 Hz and if [Relay 123]<br />has been selected in <em>5-40 Function Relay</em>.<br />When bit 0=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 2", "ON 2", "\r\n<p><strong>Bit 01, OFF 2/ON 2</strong><br />Coasting stop<br /> When bit 01=\"0\", a coasting stop and activation of the <br />output relay 1 or 2 occurs if the output frequency is 0 Hz <br />and if [Relay 123] has been selected in <em>5-40 Function Relay</em> <br />When bit 01=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 3", "ON 3", "\r\n<p><strong>Bit 02, OFF 3/ON 3</strong><br />Quick stop using the ramp time of <em>3-81 Quick Stop Ramp Time</em>. <br />When bit 02=\"0\", a quick stop and activation of the<br />output relay 1 or 2 occurs if the output frequency is 0 Hz<br />and if [Relay 123] has been selected in <em>5-40 Function Relay</em>.<br />When bit 02=\"1\", the frequency converter is in State 1:<br />\u201cSwitching on inhibited\u201d.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "No coasting", "\r\n<p><strong>Bit 03, Coasting/No coasting</strong><br />Coasting stop Bit 03=\"0\" leads to a stop.<br />When bit 03=\"1\", the frequency converter can start if the<br />other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-50 Coasting Select </em>determines how bit 03 <br />is linked with the corresponding function of the<br />digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("Quick stop", "Ramp", "\r\n<p><strong>Bit 04, Quick stop/Ramp</strong><br />Quick stop using the ramp time of 3-<em>81 Quick Stop Ramp Time</em>.<br />When bit 04=\"0\", a quick stop occurs.<br />When bit 04=\"1\", the frequency converter can start if the<br />other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-51 Quick Stop Select</em> determines how<br />bit 04 is linked with the corresponding function of the<br />digital inputs.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Freeze output frequency", "Ramp enable", "\r\n<p><strong>Bit 05, Hold frequency output/Use ramp</strong><br />When bit 05=\"0\", the current output frequency is being<br />maintained even if the reference value is modified.<br />When bit 05=\"1\", the frequency converter can perform its<br />regulating function again; operation occurs according to<br />the respective reference value.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start<br /></strong><br />Normal ramp stop using the ramp times of the actual<br />ramp as selected. In addition, activation of the output relay<br />01 or 04 if the output frequency is 0 Hz if Relay 123 has<br />been selected in <em>5-40 Function Relay</em>. <br />Bit 06=\"0\" leads to a stop. <br />When bit 06=\"1\", the frequency converter can start if<br />the other start conditions are satisfied.</p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>The selection in <em>8-53 Start Select </em>determines how bit 06<br />is linked with the corresponding function of the digital inputs.</strong></p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, No function/Reset</strong><br />Reset after switching off.<br />Acknowledges event in fault buffer.<br />When bit 07=\"0\", no reset occurs.<br />When there is a slope change of bit 07 to \"1\", a reset<br />occurs after switching off.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Jog 1 OFF", "Jog 1 ON", "\r\n<p><strong>Bit 08, Jog 1 OFF/ON</strong><br />Activation of the pre-programmed speed in <em>8-90 Bus Jog 1 Speed</em>. <br />JOG 1 is only possible if bit 04=\"0\" and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t"),
                        B("Jog 2 OFF", "Jog 2 ON", "\r\n<p><strong>Bit 09, Jog 2 OFF/ON</strong><br />Activation of the pre-programmed speed in <em>8-91 Bus Jog 2 Speed</em>. <br />JOG 2 is only possible if bit 04=\"0\" and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t"),
                        B("Data invalid", "Data valid", "\r\n<p><strong>Bit 10, Data invalid/valid</strong><br />Is used to tell the frequency converter whether the control<br />word is to be used or ignored.<br />Bit 10=\u201c0\u201d causes the control word to be ignored<br />Bit 10=\u201c1\u201d causes the control word to be used. This<br />function is relevant, because the control word is always<br />contained in the telegram, regardless of which type of<br />telegram is used, that is, it is possible to turn off the<br />control word, if it should not be used for updating or<br />reading parameters.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Slow down", "\r\n<p><strong>Bit 11, No function/Slow down</strong><br /> Is used to reduce the speed reference value by the amount<br />given in <em>3-12 Catch up/slow Down Value </em>value. <br />When bit11=\"0\", no modification of the reference value occurs.<br />When bit 11=\"1\", the reference value is reduced.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Catch up", "\r\n<p><strong>Bit 12, No function/Catch up</strong><br />Is used to increase the speed reference value by the<br />amount given in 3-12 Catch up/slow Down Value.<br />When bit 12=\"0\", no modification of the reference value occurs.<br />When bit 12=\"1\", the reference value is increased<br />If both slowing down and accelerating are activated (bit 11 and 12=\"1\"), <br />slowing down has priority, that is, the speed<br />reference value is reduced.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reverse", "\r\n<p><strong>Bit 13/14, Set-up selection</strong><br /><br />Bits 13 and 14 are used to select between the 4 parameter<br />set-ups according to Table:<br />\r\nThe function is only possible, if [9] Multi Set-up has been<br />selected in <em>0-10 Active Set-up</em>. The selection in <em>8-55 Set-up Select</em><br /> determines how bits 13 and 14 are linked with the<br />corresponding function of the digital inputs. Changing setup<br />while running is only possible if the set-ups have been<br />linked in <em>0-12 This Set-up Linked to</em>.<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n\t\t\t\t\t\t\t"),
                        B("Parameter set-up", "Selection MSB", "\r\n<p><strong>Bit 13/14, Set-up selection</strong><br /><br />Bits 13 and 14 are used to select between the 4 parameter<br />set-ups according to Table:<br />\r\nThe function is only possible, if [9] Multi Set-up has been<br />selected in <em>0-10 Active Set-up</em>. The selection in <em>8-55 Set-up Select</em><br /> determines how bits 13 and 14 are linked with the<br />corresponding function of the digital inputs. Changing setup<br />while running is only possible if the set-ups have been<br />linked in <em>0-12 This Set-up Linked to</em>.<br /></p>\r\n<table>\r\n<tbody>\r\n<tr>\r\n<td><strong>Set-up </strong></td>\r\n<td><strong>Bit 13 </strong></td>\r\n<td><strong>Bit 14 </strong></td>\r\n</tr>\r\n<tr>\r\n<td>1</td>\r\n<td>0</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>2</td>\r\n<td>0</td>\r\n<td>1</td>\r\n</tr>\r\n<tr>\r\n<td>3</td>\r\n<td>1</td>\r\n<td>0</td>\r\n</tr>\r\n<tr>\r\n<td>4</td>\r\n<td>1</td>\r\n<td>1</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n\t\t\t\t\t\t\t"),
                        B("No function", "Reverse", "\r\n<p><strong>Bit 15 Reverse</strong><br />Bit 15=\u201c0\u201d causes no reversing.<br />Bit 15=\u201c1\u201d causes reversing<br />Note: In the factory setting reversing is set to <em>digital</em> in<br /><em>8-54 Reversing Select</em></p>\r\n<p><br /><br /><strong>NOTICE</strong></p>\r\n<p><strong>Bit 15 causes reversing only when <em>Ser. communication</em>,<br /><em>Logic or</em> or <em>Logic and</em> is selected.</strong></p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.CanOpenDsp402] = new() {
                        B("Switch off", "Switch on", "\r\n<p><strong>Bit 00, Switch OFF/ON</strong><br />Bit 00=\"0\" executes transition 2, 6 or 8.<br />Bit 00=\"1\" executes transition 3.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable voltage", "Enable voltage", "\r\n<p><strong>Bit 01, Disable/Enable Voltage</strong><br />Bit 01=\"0\" executes transition 9, 10 or 12.<br />Bit 01=\"1\" enables voltage.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Quick stop", "Run", "\r\n<p><strong>Bit 02, Quick stop/Run</strong><br />Bit 02=\"0\" executes transition 7, 10 or 11.<br />Bit 02=\"1\" quick stop not active.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable operation", "Enable operation", "\r\n<p><strong>Bit 03, Disable/enable Operation</strong><br />Bit 03=\"0\" executes transition 5.<br />Bit 03=\"1\" enables operation.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Disable ramp", "Enable ramp", "\r\n<p><strong>Bit 04, Quick-stop/ramp</strong><br />Bit 04=\"0\" executes transition 7 or 11, Quick stop.<br />Bit 04=\"1\" enables ramp.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Freeze", "Run enable", "\r\n<p><strong>Bit 05, Freeze output frequency/run enable</strong><br />Bit 05=\"0\" the given output frequency is maintained even if the reference is changed.<br />Bit 05=\"1\" the frequency converter is again able to regulate, and the given reference is followed.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Ramp stop", "Start", "\r\n<p><strong>Bit 06, Ramp stop/start</strong><br />Bit 06=\"0\" the frequency converter controls the motor down to stop.<br />Bit 06=\"1\" gives a start command to the frequency converter.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No function", "Reset", "\r\n<p><strong>Bit 07, No function/reset</strong><br />Reset of trip.<br />Bit 07=\"0\" there is no reset.<br />Bit 07=\"1\" a trip is reset.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 08</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 09</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 10</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Jog 1 OFF", "Jog 1 ON", "\r\n<p><strong>Bit 11, Jog 1 OFF/ON</strong><br />Activation of pre-programmed speed in parameter 8-90 Bus Jog 1 Speed.<br />JOG 1 is only possible if Bit 04=\"0\", and bit 00-03=\"1\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 12</strong><br />Dorrevia reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Setup select (LSB)", "Setup select (LSB)", "\r\n<p><strong>Bits 13/14, Selection of Setup</strong><br />Bits 13 and 14 are used for selecting among the four menu set-ups.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Setup select (MSB)", "Setup select (MSB)", "\r\n<p><strong>Bits 13/14, Selection of Setup</strong><br />Bits 13 and 14 are used for selecting among the four menu set-ups.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Forward", "Reversing", "\r\n<p><strong>Bit 15, Forward/reversing</strong><br />Bit 15=\"0\" no reversing.<br />Bit 15=\"1\" reversing.<br />In factory setting reversing is set to [digital] in parameter 8-54 Reversing Select.</p>\r\n\t\t\t\t\t\t\t\t"),
                    },
                }
            ),

            new Entry(
                1603,
                new Dictionary<ControlWordProfile, List<BitInfo>> {
                    [ControlWordProfile.FcProfile] = new() {
                        B("Control not ready", "Control ready", "\r\n<p><strong>Bit 00, Control not ready/ready<br /></strong>Bit 00 = \u20190\u2019: The frequency converter trips.<br />Bit 00 = \u20191\u2019: The frequency converter controls are ready but<br />the power component does not necessarily receive any<br />power supply (in case of external 24 V supply to controls)</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive not ready", "Drive ready", "\r\n<p><strong>Bit 01, Drive ready</strong><br /> Bit 01 = \u20191\u2019: The frequency converter is ready for operation<br />but the coasting command is active via the digital inputs<br />or via serial communication.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "Enable", "\r\n<p><strong>Bit 02, Coasting stop</strong><br />Bit 02 = \u20190\u2019: The frequency converter releases the motor.<br />Bit 02 = \u20191\u2019: The frequency converter starts the motor with<br />a start command.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip", "\r\n<p><strong>Bit 03, No error/Trip</strong><br />Bit 03='0' : The frequency converter is not in fault mode.<br />Bit 03 = \u20191\u2019: The frequency converter trips. To re-establish<br />operation, enter [Reset].</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Error (no trip)", "\r\n<p><strong>Bit 04, No error/error (no trip)</strong><br />Bit 04 = \u20190\u2019: The frequency converter is not in fault mode.<br />Bit 04 = \u201c1\u201d: The frequency converter shows an error but<br />does not trip.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Reserved", " - ", "\r\n<p><strong>Bit 05, Not used</strong><br />Bit 05 is not used in the status word.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No Triplock", "Triplock", "\r\n<p><strong>Bit 06, No error/triplock</strong><br />Bit 06 = \u20190\u2019: The frequency converter is not in fault mode.<br />Bit 06 = \u201c1\u201d: The frequency converter is tripped and locked</p>\r\n\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=&ldquo;0&rdquo; means that there are no warnings.<br />Bit 07=&ldquo;1&rdquo; means that a warning has occurred.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Speed \u2260 reference", "Speed=reference", "\r\n<p><strong>Bit 08, Speed&ne;reference/Speed=reference</strong><br />Bit 08 = \u20190\u2019: The motor is running, but the present speed is<br />different from the preset speed reference. It might e.g. be<br />the case when the speed ramps up/down during start/stop.<br />Bit 08 = \u20191\u2019: The motor speed matches the preset speed reference.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Local operation", "Bus control", "\r\n<p><strong>Bit 09, Local operation/Bus control</strong><br />Bit 09 = \u20190\u2019: [STOP/RESET] is activated on the control unit<br />or <em>Local control</em> in <em>3-13 Reference Site</em> is selected. Control<br />via serial communication is not possible.<br />Bit 09 = \u20191\u2019 It is possible to control the frequency converter<br />via the fieldbus/serial communication.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Out of frequency limit", "Frequency limit OK", "\r\n<p><strong>Bit 10, Out of frequency limit</strong><br /> Bit 10 = \u20190\u2019: The output frequency has reached the value in<br /><em>4-11 Motor Speed Low Limit [RPM]</em> or <em>4-13 Motor Speed High Limit [RPM]</em>.<br />Bit 10 = \"1\": The output frequency is within the defined limits</p>\r\n\t\t\t\t\t\t\t"),
                        B("Not in operation", "In operation", "\r\n<p><strong>Bit 11, No operation/Operation</strong><br />Bit 11 = \u20190\u2019: The motor is not running.<br />Bit 11 = \u20191\u2019: The frequency converter has a start signal or<br />the output frequency is greater than 0 Hz.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive OK", "Stopped, autostart", "\r\n<p><strong>Bit 12, Drive OK/Stopped, autostart</strong><br />Bit 12='0', There is no temporary overtemperature on the inverter.<br />Bit 12 = \u20191\u2019: The inverter stops because of overtemperature,<br />but the unit does not trip and resumes operation once the<br />overtemperature stops.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Voltage OK", "Voltage exceeded", "\r\n<p><strong>Bit 13, Voltage OK/Voltage exceeded</strong><br />Bit 13 = \u20190\u2019: There are no voltage warnings.<br />Bit 13 = \u20191\u2019: The DC-voltage in the frequency converter\u2019s<br />intermediate circuit is too low or too high.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Current/Torque OK", "Current/Torque exceeded", "\r\n<p><strong>Bit 14, Torque OK/Torque exceeded</strong><br />Bit 14 = \u20190\u2019: The motor current is lower than the torque<br />limit selected in <em>4-18 Current Limit</em>.<br />Bit 14 = \u20191\u2019: The torque limit in <em>4-18 Current Limit</em> is<br /><em>exceeded</em>.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Thermal Timer OK", "Thermal Timer exceeded", "\r\n<p><strong>Bit 15, Timer OK/Timer exceeded</strong><br />Bit 15 = \u20190\u2019: The timers for motor thermal protection and<br />thermal protection are not exceeded 100%.<br />Bit 15 = \u20191\u2019: One of the timers exceeds 100%.</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.ProfiDrive] = new() {
                        B("Control not ready", "Control ready", "\r\n<p><strong>Bit 00, Control not ready/ready<br /></strong>When bit 00='0', bit 00, 01 or 02 of the control word is '0'<br />(OFF 1, OFF 2 or OFF 3) - or the frequency converter is<br />switched off (trip).<br />When bit 00='1', the frequency converter control is ready,<br />but there is not necessarily power supply to the unit<br />present (in the event of external 24 V supply of the control<br />system).</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive not ready", "Drive ready", "\r\n<p><strong>Bit 01, VLT not ready/ready</strong><br />Same significance as bit 00, however, there is a supply of<br />the power unit. The frequency converter is ready when it<br />receives the necessary start signals.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Coasting", "Enable", "\r\n<p><strong>Bit 02, Coasting/Enable</strong><br />When bit 02='0', bit 00, 01 or 02 of the control word is '0'<br />(OFF 1, OFF 2 or OFF 3 or coasting) - or the frequency<br />converter is switched off (trip).<br />When bit 02='1', bit 00, 01 or 02 of the control word is<br />'1'; the frequency converter has not tripped.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No error", "Trip", "\r\n<p><strong>Bit 03, No error/Trip</strong><br />When bit 03='0', no error condition of the frequency<br />converter exists.<br />When bit 03='1', the frequency converter has tripped and<br />requires a reset signal before it can start.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 2", "ON 2", "\r\n<p><strong>Bit 04, ON 2/OFF 2</strong><br />When bit 01 of the control word is '0', then bit 04='0'.<br />When bit 01 of the control word is '1', then bit 04='1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("OFF 3", "ON 3", "\r\n<p><strong>Bit 05, ON 3/OFF 3</strong><br />When bit 02 of the control word is '0', then bit 05='0'.<br />When bit 02 of the control word is '1', then bit 05='1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Start enable", "Start disable", "\r\n<p><strong>Bit 06, Start possible/Start not possible</strong><br />If PROFIdrive has been selected in <em>8-10 Control Word Profile</em>,<br />bit 06 is '1' after a switch-off acknowledgment, after<br />activation of OFF2 or OFF3, and after switching on the<br />mains voltage. Start not possible is reset, with bit 00 of the<br />control word being set to '0' and bit 01, 02 and 10 being<br />set to '1'.</p>\r\n\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=&ldquo;0&rdquo; means that there are no warnings.<br />Bit 07=&ldquo;1&rdquo; means that a warning has occurred.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Speed \u2260 reference", "Speed=reference", "\r\n<p><strong>Bit 08, Speed&ne;reference/Speed=reference</strong><br />When bit 08='0', the current speed of the motor deviates<br />from the set speed reference value. This may occur, for<br />example, when the speed is being changed during start/<br />stop through ramp up/down.<br />When bit 08='1', the current speed of the motor<br />corresponds to the set speed reference value.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Local operation", "Bus control", "\r\n<p><strong>Bit 09, Local operation/Bus control</strong><br />Bit 09='0' indicates that the frequency converter has been<br />stopped with [Stop] on the LCP, or that [Linked to hand]<br />or [Local] has been selected in <em>3-13 Reference Site</em>.<br />When bit 09='1', the frequency converter can be<br />controlled through the serial interface.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Out of frequency limit", "Frequency limit ok", "\r\n<p><strong>Bit 10, Out of frequency limit/Frequency limit OK</strong><br />When bit 10='0', the output frequency is outside the limits<br />set in 4-52 Warning Speed Low and 4-53 Warning Speed<br />High.<br />When bit 10='1', the output frequency is within the<br />indicated limits.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Not in operation", "In operation", "\r\n<p><strong>Bit 11, No operation/Operation</strong><br />When bit 11='0', the motor does not turn.<br />When bit 11='1', the frequency converter has a start<br />signal, or the output frequency is higher than 0 Hz.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Drive OK", "Stopped, autostart", "\r\n<p><strong>Bit 12, Drive OK/Stopped, autostart</strong><br />When bit 12='0', there is no temporary overloading of the<br />inverter.<br />When bit 12='1', the inverter has stopped due to<br />overloading. However, the frequency converter has not<br />switched off (trip) and starts again after the overloading<br />has ended.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Voltage OK", "Voltage exceeded", "\r\n<p><strong>Bit 13, Voltage OK/Voltage exceeded</strong><br />When bit 13='0', the voltage limits of the frequency<br />converter are not exceeded.<br />When bit 13='1', the direct voltage in the intermediate<br />circuit of the frequency converter is too low or too high.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Current/Torque OK", "Current/Torque exceeded", "\r\n<p><strong>Bit 14, Torque OK/Torque exceeded</strong><br />When bit 14='0', the motor torque is below the limit<br />selected in <em>4-16 Torque Limit Motor Mode</em> and<em> 4-17 Torque</em><br /><em>Limit Generator Mode</em>.<br />When bit 14='1', the limit selected in <em>4-16 Torque Limit</em><br /><em>Motor Mode</em> or <em>4-17 Torque Limit Generator Mode</em> is<br />exceeded.</p>\r\n\t\t\t\t\t\t\t"),
                        B("Thermal Timer OK", "Thermal Timer exceeded", "\r\n<p><strong>Bit 15, Timer OK/Timer exceeded</strong><br />When bit 15='0', the timers for the thermal motor<br />protection and thermal frequency converter protection<br />have not exceeded 100%.<br />When bit 15='1', one of the timers has exceeded 100%.<br />RS-485 Installation and Set... VLT&reg; AutomationDrive FC 301/FC 302 Design Guide, 0.25-75 kW<br />MG33BF02</p>\r\n\t\t\t\t\t\t\t"),
                    },
                    [ControlWordProfile.CanOpenDsp402] = new() {
                        B("Not ready to switch ON", "Ready to switch ON", "\r\n<p><strong>Bit 00, Not ready to switch on/Ready to switch on</strong><br />Bit 00=\"0\" state less than \"Ready to switch on\".<br />Bit 00=\"1\" state at least = \"Ready to Switch on\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Switched OFF", "Switched ON", "\r\n<p><strong>Bit 01, Switch off/Switch on</strong><br />Bit 01=\"0\" state less than \"Switched on\".<br />Bit 01=\"1\" state at least = \"Switched on\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Operation disabled", "Operation enabled", "\r\n<p><strong>Bit 02, Operation disable/Operation enable</strong><br />Bit 02=\"0\" state less than \"Operation enable\".<br />Bit 02=\"1\" state at least = \"Operation enable\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No malfunction", "Malfunction", "\r\n<p><strong>Bit 03, No fault/trip</strong><br />Bit 03=\"0\" the frequency converter is not in a fault condition.<br />Bit 03=\"1\" the frequency converter has tripped and needs a reset signal to run.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Voltage disabled", "Voltage enabled", "\r\n<p><strong>Bit 04, Voltage disable/Voltage enable</strong><br />Bit 04=\"0\" control word bit 01=\"1\".<br />Bit 04=\"1\" control word bit 01=\"0\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Quick stop", "Run", "\r\n<p><strong>Bit 05, Quick stop/Run</strong><br />Bit 05=\"0\" control word bit 02=\"1\".<br />Bit 05=\"1\" control word bit 02=\"0\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Switch on disable", "Switch on enable", "\r\n<p><strong>Bit 06, Start enable/Start disable</strong><br />Bit 06=\"0\" state is not \"Switch on disable\".<br />Bit 06=\"1\" state = \"Switch on enable\".</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("No warning", "Warning", "\r\n<p><strong>Bit 07, No warning/Warning</strong><br />Bit 07=\"0\" no warning situation.<br />Bit 07=\"1\" a warning has occurred.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Speed \u2260 reference", "Speed = reference", "\r\n<p><strong>Bit 08, Speed &ne;reference/Speed = reference</strong><br />Bit 08=\"0\" the motor is running, but the current speed is different from the speed reference. This is the case when, for example, the speed is being ramped up or down.<br />Bit 08=\"1\" the current speed matches the speed reference.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Remote disabled", "Remote enabled", "\r\n<p><strong>Bit 09, Remote disable/Remote enable</strong><br />Bit 09=\"0\" the frequency converter has been stopped with the stop key on the LCP, or [Local] has been selected in parameter 3-13 Reference Site.<br />Bit 09=\"1\" it is possible to control the frequency converter via the serial port.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Set point not reached", "Set point reached", "\r\n<p><strong>Bit 10, Set point not reached/Set point reached</strong><br />Bit 10=\"0\" the actual motor speed is different from the speed reference set. This situation can occur while the speed is ramped up/down during start/stop.<br />Bit 10=\"1\" the present motor speed equals the speed reference set.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Speed limit not active", "Speed limit active", "\r\n<p><strong>Bit 11, Speed limit not active/speed limit active</strong><br />Bit 11=\"0\" the output frequency is out of the range set in parameters 4-11/4-12 Motor Speed Low Limit or 4-13/4-14 Motor Speed High Limit.<br />Bit 11=\"1\" the output frequency is within the mentioned range.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 12</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 13</strong><br />DSP 402 reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Not running", "Running", "\r\n<p><strong>Bit 14, Running/Not running</strong><br />Bit 14=\"0\" the motor is not running.<br />Bit 14=\"1\" the frequency converter has a valid start signal or the output frequency is greater than 0 Hz.</p>\r\n\t\t\t\t\t\t\t\t"),
                        B("Reserved", "Reserved", "\r\n<p><strong>Bit 15</strong><br />Dorrevia reserved.</p>\r\n\t\t\t\t\t\t\t\t"),
                    },
                }
            ),
        };

        // ---------------------------------------------------------------- Entry

        /// <summary>
        /// One parameter definition. Profile-specific parameters
        /// (1600, 1603) carry per-profile bit-info dictionaries.
        /// </summary>
        internal sealed class Entry {
            /// <summary>
            /// The parameter number this entry describes, such as 1600 or 1694. Within P400 and
            /// within P600 each number appears once. The same number can appear in both tables with
            /// different labels, so a lookup has to choose the table first. For example, P400 and
            /// P600 give different low texts for bit 2 of parameter 1600. A ushort holds every
            /// number used here, since all of them are below 65536.
            /// </summary>
            public ushort Number { get; }
            /// <summary>
            /// The single bit list used whatever control word profile is active; it is set only by
            /// the constructor that takes a List. In the tables it is filled for 1660, 1666, 1671
            /// and 1694 to 1696, and it is null for 1600 and 1603. Callers should check
            /// BitsByProfile when this is null. The list is in bit-definition order, for example
            /// "Ramping" first and "Protection mode" last for 1694.
            /// </summary>
            public List<BitInfo>? SharedBits { get; }
            /// <summary>
            /// The bit lists for each profile; it is set only by the constructor that takes a
            /// Dictionary, and is null for entries that use shared bits. The keys differ by table:
            /// P400 uses FcProfile, ProfiDrive, FcMotion and CanOpenDsp402, while P600 leaves out
            /// FcMotion. So in a P600 entry, the Dictionary indexer throws KeyNotFoundException for
            /// FcMotion, and TryGetValue returns false. Each list shown has sixteen BitInfo items,
            /// in the same order as the "Bit 00" to "Bit 15" headings in their explanations.
            /// </summary>
            public Dictionary<ControlWordProfile, List<BitInfo>>? BitsByProfile { get; }

            /// <summary>
            /// Builds an entry for a parameter whose bit meanings do not depend on the control word
            /// profile. It sets SharedBits and leaves BitsByProfile null, so each finished entry
            /// carries just one of the two kinds of bit data.
            /// </summary>
            public Entry(ushort number, List<BitInfo> sharedBits) {
                Number = number;
                // The reference is stored as given, not copied. The list created inside the P400
                // initializer is therefore the object later callers read. Any change made through
                // either reference shows up in both.
                SharedBits = sharedBits;
                // This null matches the default of a getter-only auto-property, but assigning it
                // here keeps the one-or-the-other rule visible next to the assignment above it.
                BitsByProfile = null;
            }

            /// <summary>
            /// Builds an entry for a parameter whose bit meanings change with the control word
            /// profile, such as the control word 1600 and the status word 1603. It sets
            /// BitsByProfile and leaves SharedBits null, the reverse of the other constructor, so
            /// code that uses it can branch on which property is non-null.
            /// </summary>
            public Entry(ushort number, Dictionary<ControlWordProfile, List<BitInfo>> bitsByProfile) {
                Number = number;
                SharedBits = null;
                // The dictionary is stored without copying, like the shared list. Its nested lists
                // are also shared, so changing one profile's list changes what every reader of
                // that entry sees. Nothing here stops such changes: the readonly fields only fix
                // the table references, not what the lists and dictionaries contain.
                BitsByProfile = bitsByProfile;
            }
        }
    }
}
