/*
 * Holds the program's shared state as static fields, so every form and interface reads and writes
 * the same values without passing an instance around. The dialogs write their results straight
 * into it. ButtonInputForm stores the picked joystick and its two trim buttons on OK.
 * Calibration_Form stores the caution choice, saves it through XmlConfigFile and sets
 * calibrationDoneText when it closes. The fields take no locks themselves; the lock objects are
 * for callers to take around values they share between threads. Every enum selection starts at its
 * member numbered 0 until something sets it, because static fields start at their default.
 */
using System;
using System.Collections.Concurrent;

namespace JalsaTor
{
    /// <summary>
    /// Settings, process values and locks shared by the form, the simulator interface and the
    /// quadrant interface. Enum numbers that the code casts to or from an int keep their values.
    /// </summary>
    public static class Globals
    {
        #region Enums

        /// <summary>
        /// If a combo box index is cast to this type, reordering or inserting members would change
        /// what each item maps to. None is 0, so an unset AvionicsType reads as None.
        /// </summary>
        public enum AvionicsTypeEnum                // order of the items in avionicsSuiteComboBox
        {
            None,
            ProSim737,
            SimAvionics,
            ProjectMagenta
        }

        public enum AddOnTypeEnum                   // order of the items in aircraftAddonComboBox
        {
            None,
            JetstreamProSim737,
            IFly,
            PMDG737,
            X_737,
            IXEG737
        }

        /// <summary>
        /// Members without an initializer take the previous value plus one. So FS2000 is 2, CFS2 3,
        /// CFS1 4, reserved 5 and FS2002 6, which lines up with the explicit FS2004 = 7. Likewise
        /// FSX is 8, ESP 9, P3D 10 and reserved1 11, which lines up with P3D_V4 = 12. After that,
        /// reserved13 to reserved19 are 13 to 19, X_Plane is 20 and AMST is 21.
        /// </summary>
        public enum FsEnumType                      // simulator codes of FSUIPC offset 0x3308
        {
            None = 0,
            FS98 = 1,
            FS2000,
            CFS2,
            CFS1,
            reserved,
            FS2002,
            FS2004 = 7,
            FSX,
            ESP,
            P3D,
            reserved1,
            P3D_V4 = 12,
            reserved13,
            reserved14,
            reserved15,
            reserved16,
            reserved17,
            reserved18,
            reserved19,
            X_Plane,
            AMST,
            /// <summary>
            /// CYRIREX and AMST are both 21, so they are the same value. A switch cannot have a
            /// case for each, and ToString of 21 gives only one of the two names.
            /// </summary>
            CYRIREX = AMST                          // AMST is the older name of the CYRIREX flight deck
        }

        /// <summary>
        /// Auto is 0, so every lever and trim type field below starts as Auto until it is set.
        /// </summary>
        public enum ControlTypeEnum                 // order of the items in the trim and lever combo boxes
        {
            Auto,
            Offset,
            Button,
            Axis,
            Key
        }

        /// <summary>
        /// OK is 0, so calibrationErrorCode reads OK before any calibration writes to it.
        /// </summary>
        public enum CalibartionErrorCodesEnum
        {
            OK,
            Lever1NotMovingFromMax,
            Lever1NotMovingFromMin,
            Lever2NotMovingFromMax,
            Lever2NotMovingFromMin,
            CalibrationTimeout
        }

        public enum TCP_IP_ConnectionSettings
        {
            TCP,
            UDP
        }

        #endregion

        #region Structs

        /// <summary>
        /// The 52-byte datagram from the flight deck; CyrirexUDP_Listener decodes it field by field.
        /// </summary>
        public struct udpDatagramFlightDeck2TQTag
        {
            public UInt16 LengthOfMessage;
            public byte TypeOfMessage;
            public byte DataStreamId;
            public UInt16 MsgTypeId;
            public UInt32 TransactionNum;
            public double TimeStamp;
            public bool AircraftBatteryState;
            public bool ParkingBrakeLED;
            public UInt16 ThrottleLever1MotorCommand;
            public UInt16 ThrottleLever2MotorCommand;
            public UInt16 SpoilerLeverMotorCommand;
            public Int16 StabilizerTrimWheelMotorCommand;
            public bool AutothrottleStatus;
            public bool SpoilerArmed;
            public bool AutopilotStatus;
            public bool AThrSpeedModeStatus;
            public bool AThrN1ModeStatus;
            public bool AThrTOGA_ModeStatus;
            public bool AP_VNAV_ModeStatus;
            public bool AP_LVL_CHG_ModeStatus;
            public byte YokeTrimCommand;
            public bool AircraftOnGroundFlag;
            public UInt16 LeftBrakePedalPosition;
            public UInt16 RightBrakePedalPosition;
            public UInt32 GroundSpeed;
            public UInt32 SimulatorFramerate;
            public bool ExternalControlFlag;
            public bool BlockParkingbrake;
        }

        /// <summary>
        /// A struct, so proSimTCP_InterfaceDataType is one value held in the static field.
        /// Assigning a field through Globals.proSimTCP_InterfaceDataType changes it in place, while
        /// copying it into a local and changing the copy leaves the shared value as it was.
        /// </summary>
        public struct proSimTCP_InterfaceDataTag
        {
            public bool AtActiveLever1, AtActiveLever2;
            public bool McpCmdA_IsEngaged, McpCmdB_IsEngaged, McpCwsA_IsEngaged, McpCwsB_IsEngaged;
            public bool AtSwitchIsEngaged, LVL_CHG_IsEngaged, N1IsEngaged, SpeedIsEngaged, VnavIsEngaged;
            public bool ParkingBrakeLightIsOn, Engine1IsOnFire, Engine2IsOnFire;
            public bool AcPowerIsAvailable, DcPowerIsAvailable;
            public bool ApIsEngaged, AtIsEngaged;
            public Int16 ThrottleLever1MotorCommand, ThrottleLever2MotorCommand;
        }

        /// <summary>
        /// offsetValue is a long, so it holds any 1, 2 or 4 byte value, signed or unsigned, without
        /// overflow. For example, the unsigned 4-byte value 4294967295 still fits.
        /// </summary>
        public struct fsuipcValues
        {
            public int offset;
            public int offsetWidth;                 // 1, 2 or 4 bytes
            public long offsetValue;
            public bool signedValue;
        }

        public struct SerialNumbersStructTag
        {
            public int PokeysSerialNumber;
            public int PokeysSerialNumberType;      // 0 V3, 1 V4, 2 Pro
        }

        #endregion

        #region Locks

        /// <summary>
        /// Each lock is a separate object, so holding one never blocks code that holds a different
        /// one. They are readonly, so no code can swap a lock for a new object while another thread
        /// is locked on the old one.
        /// </summary>
        public static readonly object _processValuesReadWriteSyncLock = new object();
        public static readonly object _fsuipcReadWriteSyncLock = new object();
        public static readonly object _pokeysReadWriteSyncLock = new object();
        public static readonly object _simConnectReadWriteSyncLock = new object();
        public static readonly object _fileReadWriteSyncLock = new object();
        public static readonly object _cyrirexUDP_InterfaceReadSyncLock = new object();
        public static readonly object _cyrirexUDP_InterfaceWriteSyncLock = new object();
        public static readonly object _tqNG_UDP_InterfaceWriteSyncLock = new object();
        public static readonly object _tqNG_UDP_InterfaceReadSyncLock = new object();

        #endregion

        #region Host and device objects

        /// <summary>
        /// Fsuipc and XmlConfigFile are created when Globals is first touched. PMDG_I_O stays null
        /// until some code assigns it.
        /// </summary>
        public static FsuipcSdk.Fsuipc Fsuipc = new FsuipcSdk.Fsuipc();
        public static PMDG_Interface PMDG_I_O;
        public static File_io XmlConfigFile = new File_io();
        /// <summary>
        /// ConcurrentQueue lets one thread enqueue writes while another dequeues them without
        /// taking any of the locks above. Items come out in the order they went in.
        /// </summary>
        public static ConcurrentQueue<fsuipcValues> fsuipcWriteQueue = new ConcurrentQueue<fsuipcValues>();
        public static ConcurrentQueue<string> proSimWriteQueue = new ConcurrentQueue<string>();
        public static proSimTCP_InterfaceDataTag proSimTCP_InterfaceDataType;

        #endregion

        #region Selections

        public static AvionicsTypeEnum AvionicsType;
        public static AddOnTypeEnum AddOnType;
        public static FsEnumType _fsType;
        public static ControlTypeEnum TrimType;
        public static ControlTypeEnum ThrottleLever1Type;
        public static ControlTypeEnum ThrottleLever2Type;
        public static ControlTypeEnum FlapsLeverType;
        public static ControlTypeEnum SpoilerLeverType;
        public static ControlTypeEnum ReverserLever1Type;
        public static ControlTypeEnum ReverserLever2Type;
        public static TCP_IP_ConnectionSettings tcpIpConnectionSettings;
        public static CalibartionErrorCodesEnum calibrationErrorCode;

        #endregion

        #region Configuration

        public static string SELDENO_Version = "1.8.1";
        public static string seldeNoConfigPath = "";                        // SELDENO_CONFIG.xml in the working directory
        public static string seldeNoLogFilePath = "SELDENO_LOG.txt";        // in the working directory
        public static string calibrationUniqueIdStringFromFile;
        /// <summary>
        /// Null until Calibration_Form closes, which sets it to "Closed" on every close, whether by
        /// OK or any other way.
        /// </summary>
        public static string calibrationDoneText;

        public static int trimOffset;
        public static int throttleLever1Offset;
        public static int throttleLever2Offset;
        public static int flapsLeverOffset;
        public static int spoilerLeverOffset;
        public static int reverserLever1Offset;
        public static int reverserLever2Offset;
        public static byte trimUpValue;
        public static byte trimDownValue;
        /// <summary>
        /// Button numbers as JoystickInterface reports them, that is the index in
        /// JoystickState.Buttons. ButtonInputForm sets both together on OK, and only after two
        /// presses.
        /// </summary>
        public static int trimUpButton;
        public static int trimDownButton;
        public static int trimSpeedValue = 50;                               // the fallback of File_io.ReadFromXML
        /// <summary>
        /// Guid.Empty, the default, means no joystick is stored. When capture was changed in
        /// ButtonInputForm, Cancel then stops capture instead of restarting it on this Guid.
        /// </summary>
        public static Guid joystickGuid;
        public static string joystickName;

        /// <summary>
        /// Calibration_Form sets this from its check box and writes the configuration file at once
        /// on each change.
        /// </summary>
        public static bool _dontshowCalibrationWarningAgain;
        public static bool _dontshowParkingBrakeWarningAgain;
        public static bool autopilotTrimInhibit;
        public static bool throttleMustBeCalibrated;
        public static bool aircraftEngergizingStateInfluencesPB_Light;
        public static bool manualTrimDisconnectsAutopilotOption;
        public static bool manualThrottleDisconnectsAutothrottleOption;
        public static bool trimSoundShouldPlay;
        public static bool aircraftEngergizingStateInfluencesTrim;
        public static bool showAdditionalFeaturesOption;
        public static bool specialFFB_Active;
        public static bool showTestButton;
        public static bool simAvionicsRemoteActive;
        public static bool proSim737RemoteActive;
        public static System.Net.IPAddress proSim737RemoteIPaddress;

        #endregion

        #region Device identity

        /// <summary>
        /// Serial numbers of the registered quadrants; the position of a serial selects V3, V4 or Pro.
        /// The registered serials are not part of this source, so no board is accepted.
        /// </summary>
        public static string[] pokeysSerialNumbers = new string[] { };
        /// <summary>
        /// Static fields are initialised in the order written, so pokeysSerialNumbers is already
        /// set here. With the empty array, this has zero entries. Assigning a new
        /// pokeysSerialNumbers later does not resize this array.
        /// </summary>
        public static SerialNumbersStructTag[] pokeysSerial = new SerialNumbersStructTag[pokeysSerialNumbers.Length];

        public static string pokeysEthernetAddress;
        public static string pokeysSerialNumber;
        public static string pokeysVersionNumber;
        public static string pokeysFirmwareNumber;
        public static int specialSerial;
        public static bool serialIsProVariant;
        public static bool serialWithWiperMotor;
        public static bool pmdgNgxuIsActive;
        public static bool pokeysUpdateDone;

        #endregion

        #region Motors and calibration (index = motor or channel number)

        /// <summary>
        /// Seven slots in each array, indexed 0 to 6 by motor or channel. An index of 7 or more
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static uint[] motorSpeeds = new uint[7];
        public static uint[] minMotorSpeeds = new uint[7];
        public static uint[] maxMotorSpeeds = new uint[7];
        /// <summary>
        /// Most channels span 0x000 to 0xFFF, which is 0 to 4095. Channel 2 is narrowed to 0x190 to
        /// 0xE70, that is 400 to 3696.
        /// </summary>
        public static uint[] positionMinValue = new uint[7] { 0x000, 0x000, 0x190, 0x000, 0x000, 0x000, 0x000 };
        public static uint[] positionMaxValue = new uint[7] { 0xFFF, 0xFFF, 0xE70, 0xFFF, 0xFFF, 0xFFF, 0xFFF };
        public static float[] kpKrit = new float[7];
        public static float[] tKrit = new float[7];
        public static float[] minMotorVelocitys = new float[7];
        public static float[] maxMotorVelocitys = new float[7];
        public static bool[] output = new bool[7];

        #endregion

        #region Interfaces

        public static bool _simConnected;
        public static bool _readFromSimFailed;
        public static bool _seldenoCalibrated;
        public static bool _seldenoInitialised;
        public static bool _throttleOverrideCmd;
        public static bool FSUIPC_InterfaceActive;
        public static bool cyrirexUDP_InterfaceActive;
        public static bool tqNG_UDP_InterfaceActive;
        public static bool proSim737_TCP_InterfaceActive;
        public static bool SimconnectConnected;
        public static bool iFlyProActive;
        public static bool externalControlActive;

        /// <summary>
        /// The listen and talker ports come in pairs, 28101 and 28102, then 28201 and 28202.
        /// Changing one side of a pair without the other would leave the two ends talking on
        /// different ports.
        /// </summary>
        public static int cyrirexListenPort = 28101;
        public static int amstTalkerPort = 28102;
        public static int tqNG_ListenPort = 28201;
        public static int tqNG_TalkerPort = 28202;
        /// <summary>
        /// Read once, when Globals is first touched. Setting TQNG_MULTICAST_IP after that has no
        /// effect, and the default written here is used only when the variable is not set.
        /// </summary>
        public static string multicastIp = Environment.GetEnvironmentVariable("TQNG_MULTICAST_IP") ?? "239.255.28.1";

        #endregion

        #region Process values from the simulator

        public static bool autoThrottleActive;
        public static bool autoThrottleActiveTMP;
        public static bool autopilotEngagementStatus;
        public static byte AT_SwitchEngaged;
        public static bool simIsPaused;
        public static bool batteryOfAircraftOn;
        public static bool parkingBrakeSet;
        public static bool onGroundStatus;
        public static bool aircraftIsBelow50Feet;
        public static bool spoilerArmed;
        public static bool noseUpTrimLED;
        public static bool noseDownTrimLED;
        public static int aircraftGroundspeed;
        public static byte trimTriggered;
        public static short leftToeBrake;
        public static short rightToeBrake;
        public static int throttleLever1MotorCommand;
        public static int throttleLever2MotorCommand;
        public static short stabTrimMotorCommand;
        public static ushort flapsToSimValue;
        public static bool lever1MovedByUser;
        public static bool lever2MovedByUser;

        #endregion

        #region Process values from the quadrant

        public static int throttleLever1ResistorPosition;
        public static int throttleLever2ResistorPosition;
        public static int spoilerLeverResistorPosition;
        public static int stabTrimResistorPosition;
        public static int stabTrimResistorPositionCorrected;
        public static int revLever1ResistorPosition;
        public static int revLever2ResistorPosition;
        public static int flapsDetendResistorPosition;
        public static bool parkingBrakeSwitch;
        public static bool toGa1Switch;
        public static bool toGa2Switch;
        public static bool atDisconnect1Switch;
        public static bool atDisconnect2Switch;
        public static bool fuelCutOff1Switch;
        public static bool fuelCutOff2Switch;
        public static bool stabTrimManElecNormalSwitch;
        public static bool hornCutOutSwitch;
        public static bool stabTrimAutopilotNormalSwitch;
        public static bool yokePttSwitch;
        public static bool yokeApDisconnectSwitch;
        public static bool yokeTrimUpSwitch;
        public static bool yokeTrimDownSwitch;
        public static byte stabTrimYokeSwitch;                              // 0 none, 1 down, 2 up

        #endregion
    }
}
