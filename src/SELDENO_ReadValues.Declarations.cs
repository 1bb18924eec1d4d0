/*
 * Declares the static state that every part of SELDENO_ReadValues shares, plus two small writers
 * that turn part of that state into output for other programs. Static field initializers run in
 * textual order, so the board object exists before any motor controller or filter is built. The
 * enums name the analog channel indexes, board input numbers and lamp pins that the rest of the
 * class uses as plain numbers, and the datagram structs fix their byte layouts with Pack = 1.
 * writeDataToProSimComInterface only queues a text line. writeNG_TQ_UDP_Datagram fills the header
 * of udpTxDatagramToTQ under a lock, copies it field by field into a byte array, and sends that
 * array after leaving the lock.
 */
using PoKeysDevice_DLL;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Timer = System.Timers.Timer;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        #region Board and motor controllers

        // The board is created first: the controllers below and every other part reach the board
        // only through this field. The controllers exist before the main form's constructor sets
        // the trim dead band; Open() replaces StabTrimWheels with the variant of the board found.
        public static PoKeysDevice PokeysSELDENODevice = new PoKeysDevice();

        public static DC_motorController Throttle1Lever = new DC_motorController(DC_motorController.MotorTypes.throttle1Motor);
        public static DC_motorController Throttle2Lever = new DC_motorController(DC_motorController.MotorTypes.throttle2Motor);
        /// <summary>
        /// Open() assigns a new object to this field, so always read the field when it is needed; a
        /// reference copied out of it earlier keeps pointing at the controller created here.
        /// </summary>
        public static DC_motorController StabTrimWheels = new DC_motorController(DC_motorController.MotorTypes.stabTrimWheelsMotor);
        public static DC_motorController SpoilerLever = new DC_motorController(DC_motorController.MotorTypes.spoilerLeverMotor);
        public static DC_motorController Reverser1Lever = new DC_motorController(DC_motorController.MotorTypes.reverser1Lever);
        public static DC_motorController Reverser2Lever = new DC_motorController(DC_motorController.MotorTypes.reverser2Lever);
        public static DC_motorController FlapsLever = new DC_motorController(DC_motorController.MotorTypes.flapsLever);

        #endregion Board and motor controllers

        #region Filters, timers and stopwatches

        // The lever readings use the MinMax filter with the jump limits Filter keeps for each
        // lever; the target filters are plain running means.
        static IMovingAverage Throttle1LeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.throttle1Motor);
        /// <summary>
        /// Only the two throttles and the stab trim get a target filter beside their resistor
        /// filter; every filter here is built with the same first argument, 10.
        /// </summary>
        static IMovingAverage Throttle1LeverTargetValues = new Filter(10, Filter.FilterTypesEnum.Standard, DC_motorController.MotorTypes.throttle1Motor);
        static IMovingAverage Throttle2LeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.throttle2Motor);
        static IMovingAverage Throttle2LeverTargetValues = new Filter(10, Filter.FilterTypesEnum.Standard, DC_motorController.MotorTypes.throttle2Motor);
        /// <summary>
        /// Reversers, spoiler and flaps have a resistor filter only, with no matching target
        /// filter.
        /// </summary>
        static IMovingAverage Reverser1LeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.reverser1Lever);
        static IMovingAverage Reverser2LeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.reverser2Lever);
        static IMovingAverage StabTrimResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.stabTrimWheelsMotor);
        static IMovingAverage StabTrimTargetValues = new Filter(10, Filter.FilterTypesEnum.Standard, DC_motorController.MotorTypes.stabTrimWheelsMotor);
        static IMovingAverage SpoilerLeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.spoilerLeverMotor);
        static IMovingAverage FlapsLeverResistorValues = new Filter(10, Filter.FilterTypesEnum.MinMax, DC_motorController.MotorTypes.flapsLever);

        // Interval, AutoReset and handlers are set in the constructor.
        static Timer SpoilerRetractTimer = new Timer();
        /// <summary>
        /// These are System.Timers.Timer objects, through the alias in the using list; unless a
        /// SynchronizingObject is set, Elapsed runs on a thread-pool thread, so a handler that
        /// touches a form must marshal the call itself.
        /// </summary>
        static Timer AutopilotDisconnectTimer = new Timer();
        static Timer ParkBrakeServoTimeoutTimer = new Timer();
        static Timer TrimServoTimeoutTimer = new Timer();
        static Timer Throttle1UpdateTimer = new Timer();
        static Timer Throttle2UpdateTimer = new Timer();
        static Timer PMDG_TrimIndicatorUpdateTimer = new Timer();
        static Timer UDP_AMSTInterfaceSendTimer = new Timer();
        static Timer UDP_TQNGInterfaceSendTimer = new Timer();
        static Timer OffsetResetTimer = new Timer();
        static Timer ParkingBrakeBlinkTimer = new Timer();
        static Timer ReverserActivateStage2Timer = new Timer();

        /// <summary>
        /// A new Stopwatch is stopped and reads zero; it measures nothing until Start or Restart is
        /// called on it.
        /// </summary>
        static Stopwatch TrimStopwatch = new Stopwatch();
        static Stopwatch TimeAfterLandingStopwatch = new Stopwatch();
        static Stopwatch ParkingBrakeStopwatch = new Stopwatch();
        static Stopwatch TrimWheelSpinStopwatch = new Stopwatch();

        #endregion Filters, timers and stopwatches

        #region State

        /// <summary>
        /// These four are public statics, so other classes can read and change them directly, not
        /// only this class.
        /// </summary>
        public static bool _SELDENOPokeysIsConnected = false;
        public static bool throttle1LeverIdle = false;
        public static bool throttle2LeverIdle = false;
        public static ParkingBrakeStateEnum ParkingBrakeState;

        static FlipFlopEnum AT_Status = FlipFlopEnum.Reset;
        static APEngagementStatus? AP_StatusOld;     // null: no mode to re-engage on resume
        /// <summary>
        /// With no initializer, AircraftState starts as OnGround, spoilerCondition and
        /// spoilerConditionOld as SpoilerOff, and stateOld and ParkingBrakeState as Init, because
        /// each of these is the enum member with value 0.
        /// </summary>
        static AircraftStateEnum AircraftState;
        static SpoilerEnumState spoilerCondition;
        static SpoilerEnumState spoilerConditionOld;
        static ParkingBrakeStateEnum stateOld;

        static bool _syncIO = false;
        static bool autoThrottleSuspended = false;
        static bool blockAutopilot = false;
        static bool doReceiveNG_UDP_Datagrams = false;
        static bool firstTimeAfterInit = false;
        /// <summary>
        /// This is the only flag here that starts true; every other bool in this block starts
        /// false.
        /// </summary>
        static bool firstTimeAfterStartup = true;
        static bool leftReverserSwitchActivated = false;
        static bool rightReverserSwitchActivated = false;
        static bool reverser1Active = false;
        static bool reverser2Active = false;
        static bool reverserStage1Released = false;
        static bool reverserStage2Released = false;
        static bool parkingBrakeBlinkToggle = false;
        static bool parkingBrakeLightStateOld = false;
        static bool simIsPausedOld = false;
        static bool soundIsPlaying = false;
        static bool spoilerWasOutOfStowedPosition = false;
        static bool atIsEngagedOld = false;

        static int SELDENOPingFailedCounter = 0;
        static int syncIO_Counter = 0;
        static int delay = 0;
        static int tqNG_TxUDP_InterfaceActiveCounter = 0;
        static int currentTrimValue = 0;
        static int trimValueLast = 0;
        static int trimValueLastRoundforTrimmingDetection = 0;
        static int throttle1ValueLast = 0;
        static int throttle2ValueLast = 0;
        static int flapsValueLast = 0;
        static int spoilerValueLast = 0;
        static int throttle1ValueForProSimLast = 0;
        static int throttle2ValueForProSimLast = 0;
        static int spoilerValueForProSimLast = 0;
        static int spoilerValueToSimOld = 0;
        /// <summary>
        /// flapsValueForProSimLast is a ushort and trimSendValueOld is a byte, unlike the int
        /// fields around them.
        /// </summary>
        static ushort flapsValueForProSimLast = 0;
        static byte trimSendValueOld = 0;

        // One slot per analog channel of GetAllAnalogInputs and per digital input read.
        static int[] analogRawValuesOld = new int[7];
        /// <summary>
        /// All 64 slots start false, and every slot of analogRawValuesOld starts at 0.
        /// </summary>
        static bool[] digitalRawValuesOld = new bool[64];

        /// <summary>
        /// Being UInt32, an increment in the default unchecked context wraps from 4294967295 back
        /// to 0 without throwing.
        /// </summary>
        static UInt32 transactionNumber = 0;
        /// <summary>
        /// These are structs, so assigning one of these fields to a local copies it;
        /// writeNG_TQ_UDP_Datagram changes udpTxDatagramToTQ through the field itself so that its
        /// changes stay in the shared value.
        /// </summary>
        static udpDatagramTQ2FlightDeckTag udpDatagramToFlightdeck = new udpDatagramTQ2FlightDeckTag();
        static udpRxDatagramFromTQTag udpRxDatagramFromTQ = new udpRxDatagramFromTQTag();
        /// <summary>
        /// Public, so code outside this class can set the payload; writeNG_TQ_UDP_Datagram
        /// overwrites the markers and every header field itself on each send.
        /// </summary>
        public static udpTxDatagramToTQTag udpTxDatagramToTQ = new udpTxDatagramToTQTag();

        #endregion State

        #region properties

        /// <summary>
        /// Trim is driven by the autopilot while it is engaged; the main form shows this on the
        /// A/P CMD label when the trim inhibit is off.
        /// </summary>
        public static bool ThrottleQ_StabTrimStatus
        {
            // The value is read from Globals on every get; nothing is cached here.
            get { return Globals.autopilotEngagementStatus; }
        }

        /// <summary>
        /// The autothrottle state last worked out from the simulator; the main form shows this on
        /// the A/P CMD label when the trim inhibit is on.
        /// </summary>
        public static bool ThrottleQ_autothrustStatus
        {
            get { return Globals.autoThrottleActive; }
        }

        #endregion properties

        #region Events

        /// <summary>
        /// These are instance events, unlike the static state above, so a subscriber must attach to
        /// the particular SELDENO_ReadValues object that raises them.
        /// </summary>
        public event EventHandler<TQDigitalEventArgs> DigitalValueChanged;
        public event EventHandler<TQAnalogEventArgs> AnalogValueChanged;

        public class TQDigitalEventArgs : EventArgs
        {
            public DigitalValueEnum ValueNumber { get; set; }
            public bool DigitalValue { get; set; }
        }

        public class TQAnalogEventArgs : EventArgs
        {
            public AnalogValueEnum ValueNumber { get; set; }
            public int AnalogValue { get; set; }
            public int SpecialValue { get; set; }
            public int SpecialValue1 { get; set; }
        }

        protected virtual void OnDigitalValueChanged(TQDigitalEventArgs e)
        {
            // The null-conditional invoke reads the delegate once, so with no subscribers nothing
            // happens, and a handler removed on another thread between the check and the call does
            // not cause a NullReferenceException.
            DigitalValueChanged?.Invoke(this, e);
        }

        protected virtual void OnAnalogValueChanged(TQAnalogEventArgs e)
        {
            AnalogValueChanged?.Invoke(this, e);
        }

        #endregion Events

        #region Enums

        /// <summary>
        /// Index into the seven values GetAllAnalogInputs returns. The channel of a lever is its
        /// motor number (DC_motorController) and its resistor channel.
        /// </summary>
        public enum AnalogValueEnum
        {
            /// <summary>
            /// The numbers run opposite to the order of the names, e.g. throttle lever 1 is index 5
            /// of the seven values, the same number as priratorMotorChannelEnum.ThrottleLever1 and
            /// priratorResistorChannelEnum.ThrottleLever1.
            /// </summary>
            ReverserLever2Value = 0,
            ReverserLever1Value = 1,
            StabtrimWheelValue = 2,
            SpoilerLeverValue = 3,
            ThrottleLever2Value = 4,
            ThrottleLever1Value = 5,
            FlapsLeverValue = 6
        }

        /// <summary>
        /// 0 to 9 are the board's input numbers (throttleGetDigitalInputs casts them); the rest are
        /// only raised by name.
        /// </summary>
        public enum DigitalValueEnum
        {
            /// <summary>
            /// The members are numbered implicitly from 0, so StabTrimAP_Switch is 9, PTT_Switch is
            /// 10 and Last is 15; reordering the first ten would pair board inputs with the wrong
            /// names, and inserting a member before Last raises its value.
            /// </summary>
            ParkingBrakeSwitch,
            ToGaLever1,
            ToGaLever2,
            AT_DisconnectLever1,
            AT_DisconnectLever2,
            FuelCutOffLever1,
            FuelCutOffLever2,
            StabTrimManSwitch,
            HornCutoutSwitch,
            StabTrimAP_Switch,
            PTT_Switch,
            AP_DisconnectSwitch,
            YokeTrimUpSwitch,
            CalibrationReady,
            UsbConnectionWatchdog,
            Last
        }

        public enum ParkingBrakeStateEnum
        {
            /// <summary>
            /// Init is 0, so it is the value any ParkingBrakeStateEnum field has before it is
            /// assigned.
            /// </summary>
            Init, Applied, Released
        }

        public enum CalibrationStates
        {
            Init, Off, ManualCalibration, CheckRange, CheckMinSpeed, Stop
        }

        public enum TQInterfaceEnumState
        {
            tqInterfaceInit, tqInterfaceCheckForUpdate, tqInterfaceSyncIO, tqInterfaceRun, tqInterfaceStop
        }

        public enum SpoilerEnumState
        {
            SpoilerOff, SpoilerStowed, SpoilerDown, SpoilerArmed, SpoilerNormal, SpoilerUp
        }

        public enum AircraftStateEnum
        {
            OnGround, Flying
        }

        public enum APEngagementStatus
        {
            SPEED_HOLD, N1, VNAV
        }

        /// <summary>
        /// Board output pins of the lamps; SetupDigitalPins makes them outputs.
        /// </summary>
        public enum PinConfigSELDENO : byte
        {
            FireIndicationEngine1 = 10,
            FireIndicationEngine2 = 11,
            ParkingBrakeLight = 36,
            Decals = 37
        }

        /// <summary>
        /// Simulator types up to FS2004 (7) take the half-scale parking brake value.
        /// </summary>
        public enum FsTypeEnum
        {
            StepDown = 7
        }

        public enum AmstDatagramEnum : byte
        {
            AmstEvent = 0x41
        }

        public enum deviceEnumType : byte
        {
            /// <summary>
            /// ThrottleQuadrant is 0, the value the writer puts in byte 4 of each outgoing TQ NG
            /// datagram.
            /// </summary>
            ThrottleQuadrant
        }

        public enum udpRxDatagramEnumType : byte
        {
            /// <summary>
            /// udpRxSignOfLife is 0 and udpRxDataWrite is 1; the writer always sends
            /// udpRxDataWrite, so byte 5 of each datagram it sends is 1.
            /// </summary>
            udpRxSignOfLife, udpRxDataWrite
        }

        // Array indexes, so int constants rather than enums: the board's motor number of each
        // lever and the analog channel of its resistor.
        public static class priratorMotorChannelEnum
        {
            /// <summary>
            /// These constants equal the matching AnalogValueEnum numbers, so one number serves as
            /// both the motor index and the analog index of a lever.
            /// </summary>
            public const int ThrottleLever1 = 5;
            public const int ThrottleLever2 = 4;
            public const int StabTrimWheels = 2;
        }

        public static class priratorResistorChannelEnum
        {
            public const int ThrottleLever1 = 5;
            public const int ThrottleLever2 = 4;
        }

        #endregion Enums

        #region Datagrams

        /// <summary>
        /// TQ to flight deck, 42 bytes; writeCYRIREX_TQ2FlightdeckUDP_Datagram writes the fields at
        /// these offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct udpDatagramTQ2FlightDeckTag
        {
            /// <summary>
            /// With Pack = 1 nothing is padded, so each field starts where the one before it ends:
            /// the last field, a one-byte bool at 41, brings the size to 42.
            /// </summary>
            public UInt16 LengthOfMessage;                                          // 0
            public byte TypeOfMessage;                                              // 2
            public byte DataStreamId;                                               // 3
            public UInt16 MsgTypeId;                                                // 4
            public UInt32 TransactionNum;                                           // 6
            public double TimeStamp;                                                // 10
            /// <summary>
            /// MarshalAs U1 makes each bool take one byte when marshalled; the default marshalling
            /// of bool takes four bytes and would shift every later offset.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)] public bool AutopilotDisconnectCommand;   // 18
            [MarshalAs(UnmanagedType.U1)] public bool AutothrottleDisconnectCommand;// 19
            [MarshalAs(UnmanagedType.U1)] public bool ParkingBrakeCommand;          // 20
            [MarshalAs(UnmanagedType.U1)] public bool FuelCutoffLever1Command;      // 21
            [MarshalAs(UnmanagedType.U1)] public bool FuelCutoffLever2Command;      // 22
            [MarshalAs(UnmanagedType.U1)] public bool TOGA_Command;                 // 23
            public UInt16 FlapsLeverCommand;                                        // 24
            public UInt16 ThrottleLever1Position;                                   // 26
            public UInt16 ReverserLever1Position;                                   // 28
            public UInt16 ThrottleLever2Position;                                   // 30
            public UInt16 ReverserLever2Position;                                   // 32
            public UInt16 SpoilerLeverPosition;                                     // 34
            public Int16 StabilizerTrimIndicatorPosition;                           // 36
            [MarshalAs(UnmanagedType.U1)] public bool HornCutoutCommand;            // 38
            [MarshalAs(UnmanagedType.U1)] public bool StabTrimMainElecCmd;          // 39
            [MarshalAs(UnmanagedType.U1)] public bool StabTrimAutopilotCmd;         // 40
            [MarshalAs(UnmanagedType.U1)] public bool ThrottleOverrideCmd;          // 41
        }

        /// <summary>
        /// TQ NG header, 5 bytes after the 0xDCBA marker: length at 2, device at 4, action at 5,
        /// serial at 6. Both directions use it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct udpHeaderTag
        {
            /// <summary>
            /// Marshal.SizeOf gives 5 bytes for this header, 2 for the length and 1 for each of the
            /// three byte-sized fields, which is where the writer's payload offset comes from.
            /// </summary>
            public UInt16 udpRxLengthOfMessage;
            public deviceEnumType udpRxDeviceInfo;
            public udpRxDatagramEnumType udpRxDatagramActionCommand;
            public byte udpRxTqSerialNumber;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct udpRxPayloadTag
        {
            /// <summary>
            /// Two UInt16 positions, 4 bytes with Pack = 1.
            /// </summary>
            public UInt16 udpRxThrottleLever1Position;
            public UInt16 udpRxThrottleLever2Position;
        }

        /// <summary>
        /// The writer never marshals this struct as a whole; it measures the header and the payload
        /// on their own and writes the two UInt16 markers by hand.
        /// </summary>
        public struct udpRxDatagramFromTQTag
        {
            public UInt16 udpRxChecksumDataHead;
            public udpHeaderTag udpRxHeader;
            public udpRxPayloadTag udpRxPayload;
            public UInt16 udpRxChecksumDataFoot;
        }

        /// <summary>
        /// Two one-byte bools and four Int16 commands give 10 bytes, matching the writer's payload
        /// offsets +0 to +9.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct udpTxPayloadTag
        {
            [MarshalAs(UnmanagedType.U1)] public bool UdpTxAutothrottleActive;
            [MarshalAs(UnmanagedType.U1)] public bool UdpTxAutopilotActive;
            public Int16 UdpTxThrottleLever1MotorCommand;
            public Int16 UdpTxThrottleLever2MotorCommand;
            public Int16 UdpTxSpoilerLeverMotorCommand;
            public Int16 UdpTxStabilizerTrimWheelMotorCommand;
        }

        public struct udpTxDatagramToTQTag
        {
            public UInt16 udpTxChecksumDataHead;
            public udpHeaderTag udpTxHeader;
            public udpTxPayloadTag udpTxPayload;
            public UInt16 udpTxChecksumDataFoot;
        }

        #endregion Datagrams

        #region Interface writers

        /// <summary>
        /// Queues one "NAME = value" line; the ProSim writer in FsInterface sends the queue.
        /// </summary>
        static void writeDataToProSimComInterface(string proSimLine)
        {
            // A CRLF is added to each queued line, e.g. "NAME = 5" is queued as "NAME = 5\r\n".
            Globals.proSimWriteQueue.Enqueue(proSimLine + "\r\n");
        }

        /// <summary>
        /// Sends udpTxDatagramToTQ framed as TQ_NG_UDP_Listener reads its datagrams: 0xDCBA,
        /// header, payload, 0xABCD. The serial byte echoes the one the unit last sent.
        /// </summary>
        static void writeNG_TQ_UDP_Datagram()
        {
            // Declared outside the lock so that the finished array is still in scope for the send
            // below.
            byte[] tqNG_UDP_Datagram;

            // Building under _tqNG_UDP_InterfaceWriteSyncLock means any other code that takes this
            // same lock can see or change udpTxDatagramToTQ only between two whole builds.
            lock (Globals._tqNG_UDP_InterfaceWriteSyncLock)
            {
                // Worked sizes: the header is 5 bytes, so the payload starts at 2 + 5 = 7; the
                // payload is 10 bytes, so the foot starts at 17 and the array is 17 + 2 = 19 bytes
                // long.
                int payloadOffset = 2 + Marshal.SizeOf(udpTxDatagramToTQ.udpTxHeader);
                int footOffset = payloadOffset + Marshal.SizeOf(udpTxDatagramToTQ.udpTxPayload);
                tqNG_UDP_Datagram = new byte[footOffset + 2];

                udpTxDatagramToTQ.udpTxChecksumDataHead = 0xDCBA;
                // The length counts the whole datagram including both markers, so with the sizes
                // above it is 19.
                udpTxDatagramToTQ.udpTxHeader.udpRxLengthOfMessage = (UInt16)tqNG_UDP_Datagram.Length;
                udpTxDatagramToTQ.udpTxHeader.udpRxDeviceInfo = deviceEnumType.ThrottleQuadrant;
                udpTxDatagramToTQ.udpTxHeader.udpRxDatagramActionCommand = udpRxDatagramEnumType.udpRxDataWrite;
                // Until a datagram from the unit has been received, udpRxDatagramFromTQ still
                // holds its default value, so the serial sent is 0.
                udpTxDatagramToTQ.udpTxHeader.udpRxTqSerialNumber = udpRxDatagramFromTQ.udpRxHeader.udpRxTqSerialNumber;
                udpTxDatagramToTQ.udpTxChecksumDataFoot = 0xABCD;

                // BitConverter writes in the byte order of the machine, which is little-endian on
                // x86 and x64, so 0xDCBA goes out as the byte 0xBA followed by 0xDC.
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxChecksumDataHead), 0, tqNG_UDP_Datagram, 0, 2);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxHeader.udpRxLengthOfMessage), 0, tqNG_UDP_Datagram, 2, 2);
                tqNG_UDP_Datagram[4] = (byte)udpTxDatagramToTQ.udpTxHeader.udpRxDeviceInfo;
                tqNG_UDP_Datagram[5] = (byte)udpTxDatagramToTQ.udpTxHeader.udpRxDatagramActionCommand;
                tqNG_UDP_Datagram[6] = udpTxDatagramToTQ.udpTxHeader.udpRxTqSerialNumber;

                // BitConverter.GetBytes of a bool returns one byte, 1 for true and 0 for false, so
                // the two flags land at bytes 7 and 8 and the four commands at 9, 11, 13 and 15.
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxAutothrottleActive), 0, tqNG_UDP_Datagram, payloadOffset, 1);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxAutopilotActive), 0, tqNG_UDP_Datagram, payloadOffset + 1, 1);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxThrottleLever1MotorCommand), 0, tqNG_UDP_Datagram, payloadOffset + 2, 2);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxThrottleLever2MotorCommand), 0, tqNG_UDP_Datagram, payloadOffset + 4, 2);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxSpoilerLeverMotorCommand), 0, tqNG_UDP_Datagram, payloadOffset + 6, 2);
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxPayload.UdpTxStabilizerTrimWheelMotorCommand), 0, tqNG_UDP_Datagram, payloadOffset + 8, 2);

                // The foot marker fills the last two bytes, 17 and 18, the same little-endian way
                // as the head marker.
                Array.Copy(BitConverter.GetBytes(udpTxDatagramToTQ.udpTxChecksumDataFoot), 0, tqNG_UDP_Datagram, footOffset, 2);
            }
            // As with the flight deck writer, the send is outside the lock and a failure is only logged.
            try
            {
                // Sending after the lock is released keeps a slow or failing send from holding up
                // other code that waits on _tqNG_UDP_InterfaceWriteSyncLock.
                udpTqNgSender.Send(tqNG_UDP_Datagram, tqNG_UDP_Datagram.Length);
            }
            catch (Exception ex)
            {
                // The "tt" in the time format adds the AM or PM designator, so the line ends like
                // " => 14:05:09:123 PM".
                Console.WriteLine("UDP TQ NG sending Exception: " + ex + DateTime.Now.ToString(" => HH:mm:ss:fff tt"));
            }
        }

        #endregion Interface writers
    }
}
