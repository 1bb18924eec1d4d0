namespace JalsaTor.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx, in the form the ResXFileCodeGenerator
    /// writes. The images are blank placeholders.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalsaTor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap calibrating_logo
        {
            get
            {
                object obj = ResourceManager.GetObject("calibrating_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap calibrationDone
        {
            get
            {
                object obj = ResourceManager.GetObject("calibrationDone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fs9logo_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("fs9logo_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fs_unknown
        {
            get
            {
                object obj = ResourceManager.GetObject("fs_unknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FSX_Logo_title_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("FSX_Logo_title_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap inop
        {
            get
            {
                object obj = ResourceManager.GetObject("inop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap led_green_off_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("led_green_off_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap led_green_on_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("led_green_on_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap led_red_off
        {
            get
            {
                object obj = ResourceManager.GetObject("led_red_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap led_red_on
        {
            get
            {
                object obj = ResourceManager.GetObject("led_red_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo
        {
            get
            {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap noAviationSuiteFound
        {
            get
            {
                object obj = ResourceManager.GetObject("noAviationSuiteFound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap noFS_logo_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("noFS_logo_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap noTqFound
        {
            get
            {
                object obj = ResourceManager.GetObject("noTqFound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap prepar3DLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("prepar3DLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PRIRATOR_B737_throttle_quadrant_sehr_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("PRIRATOR_B737_throttle_quadrant_sehr_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap projectMagenta_smalllogo
        {
            get
            {
                object obj = ResourceManager.GetObject("projectMagenta_smalllogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap proSim_logo
        {
            get
            {
                object obj = ResourceManager.GetObject("proSim_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ReadyLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("ReadyLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap sim_avionics_logo
        {
            get
            {
                object obj = ResourceManager.GetObject("sim_avionics_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap V41
        {
            get
            {
                object obj = ResourceManager.GetObject("V41", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap x_plane_logo_klein
        {
            get
            {
                object obj = ResourceManager.GetObject("x_plane_logo_klein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
