/*
 * Shows live motor-controller debug data in a window. The constructor subscribes to the
 * DebugValueChanged events of three static controllers on SELDENO_ReadValues. Each handler checks
 * instanceNumber, then moves the control updates onto the form's thread through Invoke. There they
 * set label text, vertical bar values and red LED images. The stab trim handler writes to some of
 * the same controls as the two throttle handlers. The FormClosing handler removes all three
 * subscriptions, undoing what the constructor added.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;




/// <summary>
/// 
/// Debug window.  Form captures and displays motor debug data.
/// 
/// Version 1.0.0.0
/// 
/// </summary>
///         
namespace JalsaTor
{
    public partial class DebugWindowForm : Form
    {
        /// <summary>
        /// Set only by the four-argument constructor through an "as" cast, so it is null when
        /// handler is not a SELDENO_ReadValues.
        /// </summary>
        private SELDENO_ReadValues Instance;

        /// <summary>
        /// The subscriptions are made on static event sources, so they outlive this form until
        /// DebugWindowFormCloses removes them.
        /// </summary>
        public DebugWindowForm()
        {
            InitializeComponent();
            SELDENO_ReadValues.Throttle1Lever.DebugValueChanged += new EventHandler<DC_motorController.TQDebugEventArgs>(this.Throttle1Lever_DebugValueChanged);
            SELDENO_ReadValues.Throttle2Lever.DebugValueChanged += new EventHandler<DC_motorController.TQDebugEventArgs>(this.Throttle2Lever_DebugValueChanged);
            SELDENO_ReadValues.StabTrimWheels.DebugValueChanged += new EventHandler<DC_motorController.TQDebugEventArgs>(this.StabTrimWheels_DebugValueChanged);

        }

        ~DebugWindowForm()
        {
        }

        /// <summary>
        /// Chaining to this() builds the controls and subscribes before the title is replaced with
        /// Fenstertext.
        /// </summary>
        public DebugWindowForm(string Description, string Fenstertext, string Default, object handler)
            : this()
        {
            //
            // In constructor:
            //
            // Save reference for events
            //
            Instance = handler as SELDENO_ReadValues;

            //
            // Set dialog title
            //
            this.Text = Fenstertext;
        }

        /// <summary>
        /// The event may be raised off the UI thread, so every control change is wrapped in a
        /// delegate and run through Invoke.
        /// </summary>
        private void Throttle1Lever_DebugValueChanged(object sender, DC_motorController.TQDebugEventArgs e)
        {
            
            MethodInvoker invoker = new MethodInvoker(delegate
            {
                // Only the event whose instanceNumber equals 0 updates the display; the other
                // handlers compare against MotorTypes members instead.
                if (e.instanceNumber == 0)
                {
                    throttleLever1DebugLabel.Text = e.TimeStamp.ToString() + " " + e.debugString1;
                    // The bars were given a Maximum of 40 (26 for the motor error bar) and a Step
                    // of 1 in the designer. The counters are written as raw values.
                    loopVerticalProgressBar.Value = e.loopCounter;
                    motorRunVerticalProgressBar.Value = e.motorRunningCounter;
                    motorStopVerticalProgressBar.Value = e.motorStopCounter;
                    wrongDirectionVerticalProgressBar.Value = e.wrongDirectionCounter;
                    motor1ErrorCounterVerticalProgressBar.Value = e.motorErrorCounter;
                    // Each detected flag lights its LED image and each cleared flag turns it off,
                    // so the image always shows the latest event's state.
                    if (e.uncommandedStopDetected == true)
                    {
                        uncommandedStopLabel.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        uncommandedStopLabel.Image = Properties.Resources.led_red_off;

                    }
                    if (e.uncommandedSpeedDetected == true)
                    {
                        uncommandesSpeedLable.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        uncommandesSpeedLable.Image = Properties.Resources.led_red_off;
                    }
                    if (e.leverMovedByUser == true)
                    {
                        leverMovedByUserLabel.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        leverMovedByUserLabel.Image = Properties.Resources.led_red_off;
                    }

                }
            });
            // Invoke blocks until the delegate has run and rethrows its exceptions. It also throws
            // once the window handle is gone. The empty catch discards all of these, so a failed
            // update just leaves the display unchanged.
            try
            {
                Invoke(invoker);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Refreshes only the second throttle label and the motor 2 error bar, and only for events
        /// tagged throttle2Motor.
        /// </summary>
        private void Throttle2Lever_DebugValueChanged(object sender, DC_motorController.TQDebugEventArgs e)
        {

            MethodInvoker invoker = new MethodInvoker(delegate
            {
                if (e.instanceNumber == DC_motorController.MotorTypes.throttle2Motor)
                {
                    throttleLever2DebugLabel.Text = e.TimeStamp.ToString() + " " +e.debugString2;
                    motor2ErrorCounterVerticalProgressBar.Value = e.motorErrorCounter;

                }
            });
            try
            {
                Invoke(invoker);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Handles events tagged stabTrimWheelsMotor, but writes to the same second throttle label
        /// and motor 2 error bar as Throttle2Lever_DebugValueChanged. It also drives the three LEDs
        /// the first throttle handler uses. Whichever event arrives last decides what those
        /// controls show.
        /// </summary>
        private void StabTrimWheels_DebugValueChanged(object sender, DC_motorController.TQDebugEventArgs e)
        {

            MethodInvoker invoker = new MethodInvoker(delegate
            {
                if (e.instanceNumber == DC_motorController.MotorTypes.stabTrimWheelsMotor)
                {
                    throttleLever2DebugLabel.Text = e.TimeStamp.ToString() + " " + e.debugString2;
                    motor2ErrorCounterVerticalProgressBar.Value = e.motorErrorCounter;
                    // The uncommanded speed bar is set only by this handler.
                    uncommandedSpeedVerticalProgressBar.Value = e.uncommandedSpeedCounter;

                    if (e.uncommandedStopDetected == true)
                    {
                        uncommandedStopLabel.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        uncommandedStopLabel.Image = Properties.Resources.led_red_off;

                    }
                    if (e.uncommandedSpeedDetected == true)
                    {
                        uncommandesSpeedLable.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        uncommandesSpeedLable.Image = Properties.Resources.led_red_off;
                    }
                    if (e.leverMovedByUser == true)
                    {
                        leverMovedByUserLabel.Image = Properties.Resources.led_red_on;
                    }
                    else
                    {
                        leverMovedByUserLabel.Image = Properties.Resources.led_red_off;
                    }

                }
            });
            try
            {
                Invoke(invoker);
            }
            catch
            {
            }

        }


        private void CloseWindow(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to FormClosing in the designer. Removing with a new delegate works because
        /// delegates compare equal when target and method match. Without it the static events would
        /// keep the closed form reachable and keep calling Invoke on it.
        /// </summary>
        private void DebugWindowFormCloses(object sender, FormClosingEventArgs e)
        {

            //
            // Clear data reference
            //
            SELDENO_ReadValues.Throttle1Lever.DebugValueChanged -= new EventHandler<DC_motorController.TQDebugEventArgs>(this.Throttle1Lever_DebugValueChanged);
            SELDENO_ReadValues.Throttle2Lever.DebugValueChanged -= new EventHandler<DC_motorController.TQDebugEventArgs>(this.Throttle2Lever_DebugValueChanged);
            SELDENO_ReadValues.StabTrimWheels.DebugValueChanged -= new EventHandler<DC_motorController.TQDebugEventArgs>(this.StabTrimWheels_DebugValueChanged);

        }
    }
}
