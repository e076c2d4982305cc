/*
 * Stops and restarts a control's repainting with the Win32 WM_SETREDRAW message; ResumeDrawing
 * also refreshes, so changes made meanwhile appear at once.
 */
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
	internal class DrawingControl
	{
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd,int wMsg, bool wParam, int lParam);
		private const int WM_SETREDRAW = 11; 

		public static void SuspendDrawing(Control parent)
		{
			SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
		}

		public static void ResumeDrawing(Control parent)
		{
			SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
			parent.Refresh();
		}
	}
}
