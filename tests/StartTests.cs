/*
 * Writes the settings file from chosen Globals, then changes those Globals, so a main window built
 * afterwards can only show the chosen values by reading the file while it is constructed. The
 * window is never shown; the assertions cover the add-on, stab trim speed and inhibit, the trim
 * source with its offset and values, throttle lever 1's offset, and the calibration flag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormShowsTheSettingsFileItStartsWith()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                Globals.AddOnType = Globals.AddOnTypeEnum.PMDG737;
                Globals.trimSpeedValue = 80;
                Globals.autopilotTrimInhibit = true;
                Globals.TrimType = Globals.ControlTypeEnum.Offset;
                Globals.trimOffset = 0x1234;
                Globals.trimUpValue = 7;
                Globals.trimDownValue = 9;
                Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Offset;
                Globals.throttleLever1Offset = 0x88C;
                Globals.calibrationUniqueIdStringFromFile = "20200419V1.8.1_SELDENO";
                Globals.XmlConfigFile.WriteToXML();
                // Each of these differs from what was just written.
                Globals.trimSpeedValue = 50;
                Globals.autopilotTrimInhibit = false;
                Globals.TrimType = Globals.ControlTypeEnum.Auto;
                Globals.trimOffset = 0;
                Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Auto;
                Globals.throttleLever1Offset = 0;
                Globals.calibrationUniqueIdStringFromFile = null;

                using (JalsaTor form = new JalsaTor(new string[0]))
                {
                    // The test takes the combo indexes to follow the enum values.
                    Assert.Equal((int)Globals.AddOnTypeEnum.PMDG737, form.aircraftAddonComboBox.SelectedIndex);
                    // The written 80 shows as 75, the track bar sitting 5 below the saved speed.
                    Assert.Equal(75, WorkDir.Field<TrackBar>(form, "stabTrimIntensityTrackBar").Value);
                    Assert.True(WorkDir.Field<CheckBox>(form, "autopilotTrimInhibitCheckBox").Checked);
                    Assert.Equal((int)Globals.ControlTypeEnum.Offset, WorkDir.Field<ComboBox>(form, "trimComboBox").SelectedIndex);
                    Assert.Equal("0x1234", WorkDir.Field<Label>(form, "trimResultLabel").Text);
                    Assert.Equal("Trim up: 7", WorkDir.Field<Label>(form, "trimUpInputValueLabel").Text);
                    Assert.Equal("Trim down: 9", WorkDir.Field<Label>(form, "trimDownInputValueLabel").Text);
                    Assert.Equal("0x88C", form.throttle1ResultLabel.Text);
                    Assert.False(Globals.throttleMustBeCalibrated);
                }
            }
        }
    }
}
