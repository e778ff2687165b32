using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SaveListView
{
    /// <summary>
    /// Reads and restores the left-to-right display order of a ListView's columns through the
    /// native header messages, which ColumnHeader does not expose here.
    /// </summary>
    public class ListViewSettings
    {
        private const int LVM_FIRST				= 0x1000;
        private const int LVM_GETCOLUMN			= (LVM_FIRST + 95);
        private const int LVM_SETCOLUMN			= (LVM_FIRST + 96);
        private const int LVCF_ORDER			= 0x00000020;

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
        private struct LV_COLUMN 
        { 
            public uint mask; 
            public int fmt; 
            public int cx; 
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText; 
            public int cchTextMax; 
            public int iSubItem; 
            public int iImage;
            public int iOrder; 
        };

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, ref LV_COLUMN lParam);

        /// <summary>
        /// Returns one display position per column, indexed by column index, or null if any step
        /// throws.
        /// </summary>
        public static int[] GetColumnOrders(ListView listView)
        {
			int[] orders;
            
			try
			{
				orders = new int[listView.Columns.Count];
			
				foreach(ColumnHeader colHeader in listView.Columns)
				{
                    LV_COLUMN lvc = new LV_COLUMN();
               
					// Only the order field is requested, so the text buffer and other fields stay
					// unset.
					lvc.mask = LVCF_ORDER; 
                
					SendMessage(listView.Handle, LVM_GETCOLUMN, colHeader.Index, ref lvc);
                
					orders[colHeader.Index] = lvc.iOrder;
				}
			}
			catch
			{
				orders = null;
			}

			return(orders);
        }

        /// <summary>
        /// ColOrders must hold at least one entry per column; a short array throws to the caller,
        /// with the control shown again and the rest skipped.
        /// </summary>
        public static void SetColumnOrders(ListView listView, int[] ColOrders)
        {
			try
			{
				// The control is hidden while columns are reordered, and shown again even if an
				// exception is thrown.
				listView.Hide();
				
				foreach(ColumnHeader colHeader in listView.Columns)
				{
					int i = colHeader.Index;

					LV_COLUMN lvc = new LV_COLUMN();

               
					lvc.mask = LVCF_ORDER;

					// Each entry is the display position for the column at that index, as returned
					// by GetColumnOrders.
					lvc.iOrder = ColOrders[i];

					SendMessage( listView.Handle, LVM_SETCOLUMN, colHeader.Index, ref lvc);
				}

				listView.Show();
			}
			catch
			{
				listView.Show();
				throw;
			}
        }
    }
}
