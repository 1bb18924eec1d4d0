/*
 * Wraps a simulator link created for a window handle. The constructor calls Open and falls back to
 * Close when Open returns false, and the finalizer calls Close again.
 */
using System;
using System.Net.Sockets;
using SharpDX.Multimedia;
using System.Windows;
using System.Windows.Forms;

namespace JalsaTor
{
	public class PMDG_Interface
	{
		#region Enums

		public enum EVENTS
		{
			EVenT_MCP_DISENGAGE_BAR,
			EVenT_CONTROL_STAND_PARK_BRAKE_LEVER,
			FLAPS_DEC,
			FLAPS_UP,
			FLAPS_DOWN,
			
		};
		private enum DATA_REQUEST_ID
		{
			DATA_REQUEST,
			CONTROL_REQUEST,
			AIR_PATH_REQUEST
		};
		private enum NOTIFICATION_GROUPS
		{
			GROUP0,
		};
		#endregion

		#region PMDG_Private variables
		// Variables concerning SimConnect interface via dll
		private const int WM_USER_SIMCONNECT = 0x0402;

		#endregion
		#region PMDG_Constructors / Destructors
		public PMDG_Interface(IntPtr handle)
		{
			// Close can therefore run twice on one instance, once here and once from the
			// finalizer, so it has to allow repeat calls.
			if (!Open(handle)) Close();
		}

		~PMDG_Interface()
		{
			Close();
		}
		#endregion 


		#region PMDG_Class methods
		private Boolean Open(IntPtr Handle)
		{
		   
			return true;
		}
		public bool Close()
		{
			return true;
		}
		void InitSimconnectInterface()
		{
			
			
		}
		public void SetSimData(PMDG_SDK.PMDGEvents eventToSet, uint valueToSet)
		{
			
			
		}
		#endregion
	}  // end of class PMDG_Interface
}
