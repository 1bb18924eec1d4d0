/*
 * Checks that Globals.XmlConfigFile writes every persisted setting and reads it back unchanged,
 * and that a read writes a full file when none exists or when an older, shorter one is found. Each
 * test runs in a fresh WorkDir and under a GlobalsKept, which snapshots all assignable static
 * Globals fields and puts them back on dispose, so no test leaves settings behind for the next.
 * Fill(n) gives the persisted settings values that depend on n, so filling with 2 after writing
 * with 1 makes a read visible. GlobalsKept.Values flattens all of Globals into name=value strings,
 * so whole states compare in one assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Xunit;

namespace JalsaTor.Tests
{
    public class SettingsFileTests
    {
        [Fact]
        public void WrittenSettingsReadBackTheSame()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                Fill(1);
                Assert.True(Globals.XmlConfigFile.WriteToXML());
                // Snapshot of the written state, taken before Fill(2) overwrites it; fields Fill
                // never sets stay equal on both sides, so the final comparison hinges on what the
                // read restores.
                string[] written = GlobalsKept.Values();
                Fill(2);
                Assert.True(Globals.XmlConfigFile.ReadFromXML());
                // Arrays compare item by item as joined text, so for example positionMaxValue[6]
                // must come back as 3106, not Fill(2)'s 3206.
                Assert.Equal(written, GlobalsKept.Values());
            }
        }

        [Fact]
        public void MissingFileIsWrittenAnewAndShortFileIsRewrittenWhole()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                Fill(1);
                // The fresh directory has no settings file, yet the read still succeeds, and the
                // file it leaves holds the Fill(1) values, as the next lines check.
                Assert.True(Globals.XmlConfigFile.ReadFromXML());
                XElement settings = XDocument.Load("SELDENO_CONFIG.xml").Root;
                // Attribute count of a complete file, kept to check that the short file is later
                // rewritten with every attribute.
                int fullCount = settings.Attributes().Count();
                Assert.Equal("PMDG737", settings.Attribute("ADDON_TYPE").Value);

                // A file of an older version: it ends after TRIMSPEED_VALUE, here out of range.
                settings.Attributes().Skip(24).Remove();
                settings.SetAttributeValue("TRIMSPEED_VALUE", "211");
                settings.Document.Save("SELDENO_CONFIG.xml");
                // Globals now differ from the file, so each value asserted below shows whether it
                // came from the file or stayed in memory.
                Fill(2);
                Assert.True(Globals.XmlConfigFile.ReadFromXML());
                Assert.Equal(Globals.AddOnTypeEnum.PMDG737, Globals.AddOnType);
                // The out-of-range 211 loads as 50 rather than as Fill(2)'s 62.
                Assert.Equal(50, Globals.trimSpeedValue);
                settings = XDocument.Load("SELDENO_CONFIG.xml").Root;
                Assert.Equal(fullCount, settings.Attributes().Count());
                Assert.Equal("PMDG737", settings.Attribute("ADDON_TYPE").Value);
                Assert.Equal("50", settings.Attribute("TRIMSPEED_VALUE").Value);
                // Axis is Fill(2)'s lever 1 type: a setting cut from the short file keeps its
                // in-memory value and is written out with it.
                Assert.Equal("Axis", settings.Attribute("THROTTLE_LEVER1_TYPE_SELECTION").Value);
            }
        }

        // Gives every setting the file holds a value that differs between n = 1 and n = 2.
        static void Fill(int n)
        {
            bool one = n == 1;
            Globals.AddOnType = one ? Globals.AddOnTypeEnum.PMDG737 : Globals.AddOnTypeEnum.IXEG737;
            Globals.TrimType = one ? Globals.ControlTypeEnum.Offset : Globals.ControlTypeEnum.Button;
            // Offsets and values move by n, e.g. trimOffset is 0x66AC for n = 1 and 0x66AD for n =
            // 2; the byte casts stay in range (201 or 202, 21 or 22).
            Globals.trimOffset = 0x66AB + n;
            Globals.trimUpValue = (byte)(200 + n);
            Globals.trimDownValue = (byte)(20 + n);
            Globals.joystickGuid = new Guid(n, 2, 3, new byte[8]);
            Globals.joystickName = "Stick " + n;
            Globals.trimDownButton = 30 + n;
            Globals.trimUpButton = 40 + n;
            Globals._dontshowCalibrationWarningAgain = one;
            Globals._dontshowParkingBrakeWarningAgain = !one;
            // Only the listed indexes are set, e.g. minMotorSpeeds[5] becomes 105 or 205; the
            // other items keep their values, which the round trip must leave as they are.
            foreach (int i in new[] { 5, 4, 2 }) Globals.minMotorSpeeds[i] = (uint)(100 * n + i);
            foreach (int i in new[] { 5, 4, 3, 1, 0, 6 })
            {
                Globals.positionMinValue[i] = (uint)(200 * n + i);
                Globals.positionMaxValue[i] = (uint)(3000 + 100 * n + i);
            }
            Globals.calibrationUniqueIdStringFromFile = "calibration " + n;
            Globals.autopilotTrimInhibit = one;
            Globals.trimSpeedValue = 60 + n;
            Globals.ThrottleLever1Type = one ? Globals.ControlTypeEnum.Offset : Globals.ControlTypeEnum.Axis;
            Globals.throttleLever1Offset = 0x88C + n;
            Globals.ThrottleLever2Type = one ? Globals.ControlTypeEnum.Axis : Globals.ControlTypeEnum.Offset;
            Globals.throttleLever2Offset = 0x924 + n;
            Globals.aircraftEngergizingStateInfluencesPB_Light = one;
            Globals.tcpIpConnectionSettings = one ? Globals.TCP_IP_ConnectionSettings.TCP : Globals.TCP_IP_ConnectionSettings.UDP;
            Globals.manualTrimDisconnectsAutopilotOption = one;
            Globals.manualThrottleDisconnectsAutothrottleOption = !one;
            Globals.trimSoundShouldPlay = one;
            Globals.aircraftEngergizingStateInfluencesTrim = !one;
            Globals.showAdditionalFeaturesOption = one;
            Globals.FlapsLeverType = one ? Globals.ControlTypeEnum.Offset : Globals.ControlTypeEnum.Axis;
            Globals.flapsLeverOffset = 0xBDC + n;
            Globals.SpoilerLeverType = one ? Globals.ControlTypeEnum.Axis : Globals.ControlTypeEnum.Offset;
            Globals.spoilerLeverOffset = 0xBD0 + n;
            Globals.ReverserLever1Type = one ? Globals.ControlTypeEnum.Offset : Globals.ControlTypeEnum.Axis;
            Globals.reverserLever1Offset = 0x3330 + n;
            Globals.ReverserLever2Type = one ? Globals.ControlTypeEnum.Axis : Globals.ControlTypeEnum.Offset;
            Globals.reverserLever2Offset = 0x3334 + n;
        }
    }

    /// <summary>Puts every Globals value back as it was when made (array items in place).</summary>
    sealed class GlobalsKept : IDisposable
    {
        /// <summary>
        /// Initial value of each field, keyed by its FieldInfo; arrays are held as copies.
        /// </summary>
        readonly Dictionary<FieldInfo, object> kept = new Dictionary<FieldInfo, object>();

        public GlobalsKept()
        {
            // The quadrant's levers write their limits into Globals once, when SELDENO_ReadValues
            // is first used; that must happen before the snapshot, or Dispose would undo it.
            RuntimeHelpers.RunClassConstructor(typeof(SELDENO_ReadValues).TypeHandle);
            foreach (FieldInfo field in Fields())
            {
                object value = field.GetValue(null);
                // Arrays are cloned because tests change items of the live array in place;
                // Array.Clone is shallow, so items that are objects are shared.
                kept[field] = value is Array array ? array.Clone() : value;
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<FieldInfo, object> field in kept)
            {
                // When the field still holds an array of the kept length, the items are copied
                // into it, so code holding that same array sees the restored values; any other
                // case assigns the kept value back.
                if (field.Value is Array array && field.Key.GetValue(null) is Array now && now.Length == array.Length)
                    Array.Copy(array, now, array.Length);
                else
                    field.Key.SetValue(null, field.Value);
            }
        }

        /// <summary>"name=value" for every Globals value, array items joined.</summary>
        public static string[] Values()
        {
            return Fields().Select(field =>
            {
                object value = field.GetValue(null);
                return field.Name + "=" + (value is Array array ? string.Join(",", array.Cast<object>()) : Convert.ToString(value));
            }).ToArray();
        }

        static IEnumerable<FieldInfo> Fields()
        {
            // All static fields of any visibility, leaving out const and readonly ones, so
            // snapshot, restore and comparison cover exactly the fields code can reassign.
            return typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(field => !field.IsInitOnly && !field.IsLiteral);
        }
    }
}
