/*
 * Keeps the program's settings between runs, and also reads a server IP from an ini file and
 * appends timestamped lines to a log. WriteToXML writes the shared Globals into one
 * JALSATOR_VALUES element. ReadFromXML reads those attributes back by position, not by name, so
 * the order in which they are written is the contract between the two methods. ReadFromXML falls
 * back to WriteToXML when the file is missing or has too few attributes, which turns the current
 * Globals into a new file. Log writes and both XML methods take Globals._fileReadWriteSyncLock. A
 * C# lock can be re-entered by the thread that holds it, so logging calls made while that lock is
 * held do not block.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace JalsaTor
{
    /// <summary>
    /// Holds no fields; ReadFromXML and WriteToXML are instance methods but work only on the static
    /// Globals, so any instance can call them.
    /// </summary>
    public class File_io
    {
        /// <summary>
        /// Reads only the first line of proSim737Remote.ini, looked up relative to the current
        /// working directory, and returns it as the server address. A missing file, an unparsable
        /// line or an empty file (ReadLine yields null, which TryParse rejects) each show an error
        /// box and end in the loopback address, so callers get an address rather than an exception.
        /// </summary>
        public static System.Net.IPAddress readIPFromIniFile()
        {
            try
            {
                // The second argument lets the reader detect the encoding from a byte order mark,
                // so a file saved as UTF-8 or UTF-16 with a BOM still parses.
                using (StreamReader reader = new StreamReader(@".\proSim737Remote.ini", true))
                {
                    System.Net.IPAddress serverIP;
                    if (System.Net.IPAddress.TryParse(reader.ReadLine(), out serverIP))   // check if is a valid IP address
                    {
                        return serverIP;
                    }
                    else
                    {
                        // There is no return here: control leaves the using block, disposing the
                        // reader, and reaches the loopback default below.
                        System.Windows.Forms.MessageBox.Show("No valid IP address in ini file", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Concatenating the exception puts its full ToString text, stack trace included,
                // into the box; the method then continues to the default instead of rethrowing.
                MessageBox.Show("Error opening" + ex, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after either error path; IPAddress.Loopback is 127.0.0.1.
            return System.Net.IPAddress.Loopback; //loopback as default
        }

        /// <summary>
        /// Appends one line per call to the file named by Globals.seldeNoLogFilePath, creating it
        /// if absent. The file is opened and closed on every call, so nothing stays buffered
        /// between calls.
        /// </summary>
        public static void WriteToLogFile(string textToWrite)
        {
            try
            {
                // The shared lock keeps log lines from interleaving with each other and with the
                // config reads and writes that hold the same lock.
                lock(Globals._fileReadWriteSyncLock)
                {
                    using (StreamWriter writer = new StreamWriter(Globals.seldeNoLogFilePath, true))
                    {
                        // Each line starts with the local time down to milliseconds, then a space,
                        // then the text.
                        writer.WriteLine(System.DateTime.Now.ToString("dd.MM.yyy HH:mm:ss:fff tt ") + textToWrite);
                    }
                }               
            }
            catch (Exception ex)
            {
                // A failed log write is shown in a message box instead of being thrown, so the
                // error handlers of the XML methods that call this are not cut short by it.
                MessageBox.Show("Error opening" + ex, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Returns true when the file was read, and also when it was missing or too short and a
        /// fresh file was written from the current Globals. Returns false when that write fails and
        /// on any other error, after logging it.
        /// </summary>
        public bool ReadFromXML()
        {           
            WriteToLogFile("Reading XML file");
            try
            {
                lock (Globals._fileReadWriteSyncLock)
                {
                    // XmlReader.Create throws FileNotFoundException when the config file does not
                    // exist, which sends control to the rewrite path below.
                    using (XmlReader reader = XmlReader.Create(Globals.seldeNoConfigPath + "SELDENO_CONFIG.xml"))
                    {
                        // Every element in the document is visited. If JALSATOR_VALUES appears
                        // more than once, the last one's values win. If it never appears, the
                        // method returns true with Globals unchanged.
                        while (reader.Read())
                        {
                            // Only detect start elements.
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // Attributes are read by index. Index 0 holds AVIONICS_TYPE as
                                // written by WriteToXML and is skipped, so Globals.AvionicsType is
                                // never restored here. Renaming attributes in the file has no
                                // effect, but reordering, removing or inserting one shifts every
                                // index after it.
                                if (reader.Name == "JALSATOR_VALUES")
                                {
                                    int speedvalue;

                                    // There is no default case: an unrecognised add-on name leaves
                                    // Globals.AddOnType at its current value. The control-type
                                    // switches below fall back to Auto instead.
                                    switch (reader.GetAttribute(1))
                                    {
                                        case "None":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.None;
                                            break;
                                        case "IFly":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.IFly;
                                            break;
                                        case "JetstreamProSim737":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.JetstreamProSim737;
                                            break;
                                        case "PMDG737":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.PMDG737;
                                            break;
                                        case "X_737":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.X_737;
                                            break;
                                        case "IXEG737":
                                            Globals.AddOnType = Globals.AddOnTypeEnum.IXEG737;
                                            break;
                                    }

                                    // The trim accepts Button but not Axis, while the lever
                                    // switches further down accept Axis but not Button; a trim
                                    // type of "Axis" is therefore read as Auto.
                                    switch (reader.GetAttribute(2))
                                    {
                                        case "Auto":
                                            Globals.TrimType = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.TrimType = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Button":
                                            Globals.TrimType = Globals.ControlTypeEnum.Button;
                                            break;
                                        default:
                                            Globals.TrimType = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    // Convert.ToInt32 with base 16 accepts the 0x prefix that
                                    // WriteToXML adds, so "0xFF" reads back as 255.
                                    Globals.trimOffset = Convert.ToInt32(reader.GetAttribute(3), 16);
                                    // Convert.ToByte throws OverflowException for text above 255
                                    // such as "300". That, and a FormatException from empty or
                                    // non-numeric text or a malformed GUID below, goes to the
                                    // general catch, which returns false with the fields before it
                                    // already updated.
                                    Globals.trimUpValue = Convert.ToByte(reader.GetAttribute(4));
                                    Globals.trimDownValue = Convert.ToByte(reader.GetAttribute(5));
                                    Globals.joystickGuid = new Guid(reader.GetAttribute(6));
                                    Globals.joystickName = reader.GetAttribute(7);
                                    Globals.trimDownButton = Convert.ToInt32(reader.GetAttribute(8));
                                    Globals.trimUpButton = Convert.ToInt32(reader.GetAttribute(9));
                                    Globals._dontshowCalibrationWarningAgain = Convert.ToBoolean(reader.GetAttribute(10));
                                    Globals._dontshowParkingBrakeWarningAgain = Convert.ToBoolean(reader.GetAttribute(11));

                                    // Slot 5 is lever 1, slot 4 is lever 2 and slot 2 is the trim,
                                    // matching the attribute names WriteToXML pairs with them.
                                    Globals.minMotorSpeeds[5] = Convert.ToUInt32(reader.GetAttribute(12));
                                    Globals.minMotorSpeeds[4] = Convert.ToUInt32(reader.GetAttribute(13));
                                    Globals.minMotorSpeeds[2] = Convert.ToUInt32(reader.GetAttribute(14));

                                    // For positionMinValue and positionMaxValue, slot 5 is lever
                                    // 1, 4 lever 2, 3 the spoiler, 1 reverser 1, 0 reverser 2 and
                                    // 6 the flaps, as in WriteToXML.
                                    Globals.positionMinValue[5] = Convert.ToUInt32(reader.GetAttribute(15));
                                    Globals.positionMaxValue[5] = Convert.ToUInt32(reader.GetAttribute(16));

                                    Globals.positionMinValue[4] = Convert.ToUInt32(reader.GetAttribute(17));
                                    Globals.positionMaxValue[4] = Convert.ToUInt32(reader.GetAttribute(18));

                                    Globals.positionMinValue[3] = Convert.ToUInt32(reader.GetAttribute(19));
                                    Globals.positionMaxValue[3] = Convert.ToUInt32(reader.GetAttribute(20));

                                    Globals.calibrationUniqueIdStringFromFile = reader.GetAttribute(21);
                                    Globals.autopilotTrimInhibit = Convert.ToBoolean(reader.GetAttribute(22));

                                    // Out-of-range speeds are replaced, not rejected: 5 and 210
                                    // are kept as they are, while 300 or 0 becomes 50.
                                    speedvalue = Convert.ToInt32(reader.GetAttribute(23));
                                    if ((speedvalue >= 5) && (speedvalue <= 210))
                                    {
                                        Globals.trimSpeedValue = speedvalue;
                                    }
                                    else
                                    {
                                        Globals.trimSpeedValue = 50;
                                    }

                                    Globals.positionMinValue[1] = Convert.ToUInt32(reader.GetAttribute(24));
                                    Globals.positionMaxValue[1] = Convert.ToUInt32(reader.GetAttribute(25));

                                    Globals.positionMinValue[0] = Convert.ToUInt32(reader.GetAttribute(26));
                                    Globals.positionMaxValue[0] = Convert.ToUInt32(reader.GetAttribute(27));

                                    Globals.positionMinValue[6] = Convert.ToUInt32(reader.GetAttribute(28));
                                    Globals.positionMaxValue[6] = Convert.ToUInt32(reader.GetAttribute(29));
                                    
                                    switch (reader.GetAttribute(30))
                                    {
                                        case "Auto":
                                            Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.throttleLever1Offset = Convert.ToInt32(reader.GetAttribute(31), 16);

                                    switch (reader.GetAttribute(32))
                                    {
                                        case "Auto":
                                            Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.throttleLever2Offset = Convert.ToInt32(reader.GetAttribute(33), 16);

                                    Globals.aircraftEngergizingStateInfluencesPB_Light = Convert.ToBoolean(reader.GetAttribute(34));
                                    // Only the exact text "TCP" selects TCP; any other value,
                                    // including "tcp" or a missing match, selects UDP.
                                    if (reader.GetAttribute(35) == "TCP")
                                    {
                                        Globals.tcpIpConnectionSettings = Globals.TCP_IP_ConnectionSettings.TCP;
                                    }
                                    else
                                    {
                                        Globals.tcpIpConnectionSettings = Globals.TCP_IP_ConnectionSettings.UDP;
                                    }

                                    Globals.manualTrimDisconnectsAutopilotOption = Convert.ToBoolean(reader.GetAttribute(36));
                                    Globals.manualThrottleDisconnectsAutothrottleOption = Convert.ToBoolean(reader.GetAttribute(37));
                                    Globals.trimSoundShouldPlay = Convert.ToBoolean(reader.GetAttribute(38));
                                    Globals.aircraftEngergizingStateInfluencesTrim = Convert.ToBoolean(reader.GetAttribute(39));
                                    Globals.showAdditionalFeaturesOption = Convert.ToBoolean(reader.GetAttribute(40));

                                    switch (reader.GetAttribute(41))
                                    {
                                        case "Auto":
                                            Globals.FlapsLeverType = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.FlapsLeverType = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.FlapsLeverType = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.FlapsLeverType = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.flapsLeverOffset = Convert.ToInt32(reader.GetAttribute(42), 16);

                                    switch (reader.GetAttribute(43))
                                    {
                                        case "Auto":
                                            Globals.SpoilerLeverType = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.SpoilerLeverType = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.SpoilerLeverType = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.SpoilerLeverType = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.spoilerLeverOffset = Convert.ToInt32(reader.GetAttribute(44), 16);

                                    switch (reader.GetAttribute(45))
                                    {
                                        case "Auto":
                                            Globals.ReverserLever1Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.ReverserLever1Type = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.ReverserLever1Type = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.ReverserLever1Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.reverserLever1Offset = Convert.ToInt32(reader.GetAttribute(46), 16);

                                    switch (reader.GetAttribute(47))
                                    {
                                        case "Auto":
                                            Globals.ReverserLever2Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                        case "Offset":
                                            Globals.ReverserLever2Type = Globals.ControlTypeEnum.Offset;
                                            break;
                                        case "Axis":
                                            Globals.ReverserLever2Type = Globals.ControlTypeEnum.Axis;
                                            break;
                                        default:
                                            Globals.ReverserLever2Type = Globals.ControlTypeEnum.Auto;
                                            break;
                                    }
                                    Globals.reverserLever2Offset = Convert.ToInt32(reader.GetAttribute(48), 16);

                                }
                            }
                        }
                    }
                }                   
            }
            catch (FileNotFoundException)         // no file found, writing a new one
            {
                // A missing file is recreated from whatever values Globals holds in memory. The
                // lock was already released when the try block ended, and WriteToXML takes it
                // again.
                return WriteToXML();
            }
            catch (ArgumentOutOfRangeException)
            {
                // GetAttribute(int) throws this when the index is past the last attribute, as with
                // a file written with fewer attributes. Fields before that index already hold the
                // file's values, so the rewritten file keeps them and fills the rest from the
                // current Globals.
                return WriteToXML();
            }
            catch (Exception ex)
            {
                // Format, overflow and other I/O errors end here. Globals may be partly updated
                // from the file, and the file itself is not rewritten.
                WriteToLogFile("File IO: "+ex.ToString());
                return false;      //return false on any other error
            }
            // Reached after a complete pass through the file, including when an unrecognised
            // add-on name was skipped.
            return true;                 //return true if no error
        }


        /// <summary>
        /// Overwrites the config file with one JALSATOR_VALUES element holding every setting as an
        /// attribute, in the fixed order ReadFromXML indexes by. Returns false after logging if
        /// creating or writing the file fails, and true otherwise.
        /// </summary>
        public bool WriteToXML()
        {
            WriteToLogFile("Writing XML file");
            // Here the try sits inside the lock, so the error log call in the catch runs while the
            // lock is still held. This works because the same thread may re-enter a C# lock.
            lock (Globals._fileReadWriteSyncLock)
            {
                try
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    // NewLineOnAttributes puts each attribute on its own line, which keeps the
                    // file readable by hand without changing how ReadFromXML parses it.
                    settings.NewLineOnAttributes = true;
                    using (XmlWriter writer = XmlWriter.Create(Globals.seldeNoConfigPath + "SELDENO_CONFIG.xml", settings))
                    {
                        writer.WriteStartDocument();
                        writer.WriteComment("This file is generated by the program.");    
                        writer.WriteStartElement("JALSATOR_VALUES");
                        // This is attribute index 0, which ReadFromXML skips. New attributes must
                        // be added at the end of this list so the indices the reader uses stay
                        // valid.
                        writer.WriteAttributeString("AVIONICS_TYPE", Globals.AvionicsType.ToString());
                        writer.WriteAttributeString("ADDON_TYPE", Globals.AddOnType.ToString());
                        writer.WriteAttributeString("TRIM_TYPE_SELECTION", Globals.TrimType.ToString());

                        // Offsets are written as "0x" plus uppercase hex; 255 becomes "ff", then
                        // "0xFF", the form ReadFromXML parses with base 16.
                        String s = Convert.ToString(Globals.trimOffset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("TRIM_UP_OFFSET", s);
                        
                        // Convert.ToString is used for numbers and flags; booleans come out as
                        // "True" or "False", which Convert.ToBoolean reads back.
                        writer.WriteAttributeString("TRIM_UP_VALUE", Convert.ToString(Globals.trimUpValue));
                        writer.WriteAttributeString("TRIM_DOWN_VALUE", Convert.ToString(Globals.trimDownValue));
                        // The GUID's default string form is the hyphenated one, which the Guid
                        // constructor in ReadFromXML accepts.
                        writer.WriteAttributeString("JOYSTICK_GUID", Convert.ToString(Globals.joystickGuid));
                        writer.WriteAttributeString("JOYSTICK_NAME", Globals.joystickName);
                        writer.WriteAttributeString("TRIM_DOWN_BUTTON", Convert.ToString(Globals.trimDownButton));
                        writer.WriteAttributeString("TRIM_UP_BUTTON", Convert.ToString(Globals.trimUpButton));
                        writer.WriteAttributeString("DONT_SHOW_CALIBRATION_WARNING", Convert.ToString(Globals._dontshowCalibrationWarningAgain));
                        writer.WriteAttributeString("DONT_SHOW_PARKINGBRAKE_WARNING", Convert.ToString(Globals._dontshowParkingBrakeWarningAgain));

                        writer.WriteAttributeString("CALIBRATION_LEVER1_MIN_SPEED", Convert.ToString(Globals.minMotorSpeeds[5]));
                        writer.WriteAttributeString("CALIBRATION_LEVER2_MIN_SPEED", Convert.ToString(Globals.minMotorSpeeds[4]));
                        writer.WriteAttributeString("CALIBRATION_TRIM_MIN_SPEED", Convert.ToString(Globals.minMotorSpeeds[2]));

                        writer.WriteAttributeString("CALIBRATION_LEVER1_MIN_POS", Convert.ToString(Globals.positionMinValue[5]));
                        writer.WriteAttributeString("CALIBRATION_LEVER1_MAX_POS", Convert.ToString(Globals.positionMaxValue[5]));

                        writer.WriteAttributeString("CALIBRATION_LEVER2_MIN_POS", Convert.ToString(Globals.positionMinValue[4]));
                        writer.WriteAttributeString("CALIBRATION_LEVER2_MAX_POS", Convert.ToString(Globals.positionMaxValue[4]));

                        writer.WriteAttributeString("CALIBRATION_SPOILER_MIN_POS", Convert.ToString(Globals.positionMinValue[3]));
                        writer.WriteAttributeString("CALIBRATION_SPOILER_MAX_POS", Convert.ToString(Globals.positionMaxValue[3]));

                        writer.WriteAttributeString("CALIBRATION_STRING", Globals.calibrationUniqueIdStringFromFile);
                        writer.WriteAttributeString("AUTOPILOT_TRIM_INHIBIT", Convert.ToString(Globals.autopilotTrimInhibit));

                        writer.WriteAttributeString("TRIMSPEED_VALUE", Convert.ToString(Globals.trimSpeedValue));

                        writer.WriteAttributeString("CALIBRATION_REV1_LEVER_MIN_POS", Convert.ToString(Globals.positionMinValue[1]));
                        writer.WriteAttributeString("CALIBRATION_REV1_LEVER_MAX_POS", Convert.ToString(Globals.positionMaxValue[1]));

                        writer.WriteAttributeString("CALIBRATION_REV2_LEVER_MIN_POS", Convert.ToString(Globals.positionMinValue[0]));
                        writer.WriteAttributeString("CALIBRATION_REV2_LEVER_MAX_POS", Convert.ToString(Globals.positionMaxValue[0]));

                        writer.WriteAttributeString("CALIBRATION_FLAPS_LEVER_MIN_POS", Convert.ToString(Globals.positionMinValue[6]));
                        writer.WriteAttributeString("CALIBRATION_FLAPS_LEVER_MAX_POS", Convert.ToString(Globals.positionMaxValue[6]));

                        writer.WriteAttributeString("THROTTLE_LEVER1_TYPE_SELECTION", Globals.ThrottleLever1Type.ToString());

                        s = Convert.ToString(Globals.throttleLever1Offset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("THROTTLE_LEVER1_OFFSET", s);

                        writer.WriteAttributeString("THROTTLE_LEVER2_TYPE_SELECTION", Globals.ThrottleLever2Type.ToString());

                        s = Convert.ToString(Globals.throttleLever2Offset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("THROTTLE_LEVER2_OFFSET", s);

                        writer.WriteAttributeString("OPTION_ENERGIZE_STATE_OF_AIRCRAFT_INFLUENCES_PB_LIGHT", Globals.aircraftEngergizingStateInfluencesPB_Light.ToString());
                        // Written as the enum's name; ReadFromXML treats only the text "TCP" as
                        // TCP and everything else as UDP.
                        writer.WriteAttributeString("OPTION_TCP_IP_CONNECTION", Globals.tcpIpConnectionSettings.ToString());
                        writer.WriteAttributeString("OPTION_MANUAL_TRIM_DISCONNECTS_AUTOPILOT", Globals.manualTrimDisconnectsAutopilotOption.ToString());
                        writer.WriteAttributeString("OPTION_MANUAL_THROTTLE_WILL_BE_RECOGNISED", Globals.manualThrottleDisconnectsAutothrottleOption.ToString());
                        writer.WriteAttributeString("OPTION_PLAY_TRIMSOUND_WHILE_TRIMMING", Globals.trimSoundShouldPlay.ToString());
                        writer.WriteAttributeString("OPTION_ENERGIZE_STATE_OF_AIRCRAFT_INFLUENCES_TRIM", Globals.aircraftEngergizingStateInfluencesTrim.ToString());
                        writer.WriteAttributeString("OPTION_SHOW_ADDITIONAL_FEATURES", Globals.showAdditionalFeaturesOption.ToString());

                        writer.WriteAttributeString("FLAPS_LEVER_TYPE_SELECTION", Globals.FlapsLeverType.ToString());

                        s = Convert.ToString(Globals.flapsLeverOffset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("FLAPS_LEVER_OFFSET", s);

                        writer.WriteAttributeString("SPOILER_LEVER_TYPE_SELECTION", Globals.SpoilerLeverType.ToString());

                        s = Convert.ToString(Globals.spoilerLeverOffset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("SPOILER_LEVER_OFFSET", s);

                        writer.WriteAttributeString("REVERSER_LEVER1_TYPE_SELECTION", Globals.ReverserLever1Type.ToString());

                        s = Convert.ToString(Globals.reverserLever1Offset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("REVERSER_LEVER1_OFFSET", s);

                        writer.WriteAttributeString("REVERSER_LEVER2_TYPE_SELECTION", Globals.ReverserLever2Type.ToString());

                        s = Convert.ToString(Globals.reverserLever2Offset, 16);           // convert to hex
                        s = "0x" + s.ToUpper();                 // add 0x and to upper
                        writer.WriteAttributeString("REVERSER_LEVER2_OFFSET", s);

                        // This closes the single element and the document. The using block then
                        // disposes the writer, so the file is complete before the lock is
                        // released.
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        writer.Flush();
                        writer.Close();
                    }
                }
                catch (Exception ex)
                {
                    WriteToLogFile("File IO: " + ex.ToString());
                    // The caller learns of the failure only through this result and the log entry.
                    return false;
                }
            }
            return true;
        }
    }
}
