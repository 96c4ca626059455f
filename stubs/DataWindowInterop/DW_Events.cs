// Stand-in for the engine's event bridge: registers an owner's callback for a handle and hands
// the parameters of the notification being raised to the Get...Parm(s) calls.
namespace DataWindowInterop
{
	using System;

	/// <summary>
	/// Connects a DataWindow handle to its owner's notification callback.
	/// </summary>
	public class DW_Events
	{
		private readonly IntPtr m_pDW;

		/// <summary>
		/// Registers <paramref name="notifyHandler"/> (a delegate taking the event code and
		/// answering an int) for the handle.
		/// </summary>
		public DW_Events(IntPtr pDW, IntPtr hWnd, Delegate notifyHandler)
		{
			m_pDW = pDW;
			DwObject o = Engine.Get(pDW);
			if (o != null)
			{
				o.Callback = notifyHandler;
				o.Window = hWnd;
			}
		}

		private void Copy(object[] args)
		{
			DwObject o = Engine.Get(m_pDW);
			object[] parms = o == null ? new object[0] : o.Parms;
			for (int i = 0; i < args.Length; i++)
				args[i] = i < parms.Length ? parms[i] : 0;
		}

		public void GetOneParm(object[] args) { Copy(args); }
		public void GetTwoParms(object[] args) { Copy(args); }
		public void GetThreeParms(object[] args) { Copy(args); }
		public void GetDBErrorParms(object[] args) { Copy(args); }
		public void GetSqlPreviewParms(object[] args) { Copy(args); }
		public void GetItemErrorParms(object[] args) { Copy(args); }
		public void GetItemFocusChangedParms(object[] args) { Copy(args); }
		public void GetGraphCreatedParms(object[] args) { Copy(args); }
	}

	/// <summary>
	/// Plays the engine's native window: delivers the notifications that only a person's input
	/// causes (clicks, keys, edits, focus, scroll, drop-down, buttons). Tests and the example use
	/// it to act as the user.
	/// </summary>
	public static class EngineWindow
	{
		/// <summary>
		/// Raises notification <paramref name="code"/> on the handle with the given parameters
		/// (numbers as Int32) and returns the owner's reply.
		/// </summary>
		public static int Notify(IntPtr pDW, int code, params object[] parms)
		{
			DwObject o = Engine.Get(pDW);
			if (o == null)
				throw new ArgumentException("No DataWindow object has this handle.", "pDW");
			return Engine.Raise(o, code, parms);
		}
	}
}
