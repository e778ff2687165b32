/*
 * Reads comma-separated result records from a file into zeroed unmanaged blocks, lays them out as
 * SIM_DATA records and hands them to Module1 for unit scaling and a DataTable. Start builds a
 * 40-byte CFormManager block whose words at offsets 4, 8 and 12 hold GCHandle pointers, registers
 * the RequestNewCommandData callback, creates the main form and shows the first table. Every later
 * request from the window calls Show again, which reloads from the start sequence number the form
 * reports. Stop closes the form before it frees the handles and all tracked memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// The native host's side of the simulator: lays the result records out as SIM_DATA blocks,
    /// owns the CFormManager block with its GCHandle slots and the INCSimulatorNotice callback,
    /// and drives the window through Module1's entry points.
    /// </summary>
    internal static unsafe class SimHost
    {
        /// <summary>
        /// A record is an int sequence number at byte 0, nine doubles at bytes 8 to 79 (time, then
        /// the positions and speeds), and four int axis flags at bytes 80 to 95.
        /// </summary>
        private const int RecordSize = 96;
        private const int AxisBlockSize = 240;
        private const int TaskNo = 1;
        // The host's interpolation period in milliseconds.
        private const int Cycle = 10;

        private static string recordsFile;
        private static int[] units;
        private static CFormManager* formManager;
        private static MCLogger logger;
        /// <summary>
        /// Every block from Allocate, held until the next Load or Stop frees them all.
        /// </summary>
        private static readonly List<IntPtr> blocks = new List<IntPtr>();

        /// <summary>
        /// Reads up to four integers from args starting at index first. Missing arguments stay 0,
        /// and text that is not an integer throws.
        /// </summary>
        public static int[] ParseUnits(string[] args, int first)
        {
            var result = new int[4];
            for (int i = 0; i < 4 && first + i < args.Length; i++)
            {
                result[i] = int.Parse(args[first + i], CultureInfo.InvariantCulture);
            }
            return result;
        }

        public static void Run(string file, int[] unitExponents)
        {
            Start(file, unitExponents);
            var form = Module1.GetMainForm((Module1.FormHolder*)((byte*)formManager + 4));
            Application.Run(form);
            Stop();
        }

        /// <summary>Creates the window and shows the records from the first start sequence number.</summary>
        public static void Start(string file, int[] unitExponents)
        {
            recordsFile = file;
            units = unitExponents;
            logger = new MCLogger();
            // The block is zeroed byte by byte, so slots and fields the code never writes start at
            // 0.
            formManager = (CFormManager*)Marshal.AllocHGlobal(40);
            for (int i = 0; i < 40; i++)
            {
                ((byte*)formManager)[i] = 0;
            }
            // Offsets 4, 8 and 12 each receive a new GCHandle with no target, stored as a 32-bit
            // pointer.
            for (int offset = 4; offset <= 12; offset += 4)
            {
                *(int*)((byte*)formManager + offset) = unchecked((int)GCHandle.ToIntPtr(GCHandle.Alloc(null)));
            }
            // The handle in slot 8 is given the ManageClass built on this block.
            GCHandle manageClassHandle = Slot(8);
            manageClassHandle.Target = new ManageClass(formManager);
            var notice = (INCSimulatorNotice*)Marshal.AllocHGlobal(sizeof(INCSimulatorNotice));
            notice->RequestNewCommandData = (delegate*<INCSimulatorNotice*, void>)&OnRequestNewCommandData;
            Module1.SetCallBack(formManager, notice);
            Module1.CreateMainForm(formManager, logger);
            Show();
        }

        /// <summary>
        /// The form is closed first, then the handles in slots 8 and 12 are freed. The block itself
        /// is freed last because Slot reads the handles from it.
        /// </summary>
        public static void Stop()
        {
            Module1.CloseMainForm(formManager);
            Module1.FreeFormHandle((Module1.FormHolder*)((byte*)formManager + 4));
            Slot(8).Free();
            Slot(12).Free();
            FreeBlocks();
            Marshal.FreeHGlobal((IntPtr)formManager);
            logger.Dispose();
        }

        public static CFormManager* FormManager
        {
            get { return formManager; }
        }

        private static GCHandle Slot(int offset)
        {
            // Turns the 32-bit word at offset back into its GCHandle.
            return GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)formManager + offset)));
        }

        /// <summary>The window asked for new command data: read the records again from the start it names.</summary>
        private static void OnRequestNewCommandData(INCSimulatorNotice* notice)
        {
            Console.WriteLine("RequestNewCommandData");
            Show();
        }

        /// <summary>
        /// Asks the form for the start sequence number of task 1, loads the records from there and
        /// passes the table with the cycle and unit exponents.
        /// </summary>
        private static void Show()
        {
            int start = Module1.GetStartSequenceNo(formManager, TaskNo);
            DataTable table = Load(start);
            Console.WriteLine("start sequence {0}: {1} rows", start, table.Rows.Count);
            Module1.ShowMainForm(formManager, IntPtr.Zero, logger, table, 0, TaskNo, start, Cycle,
                new Rectangle(0, 0, 0, 0), new[] { 0, 1, 2, 3 }, new ulong[] { 0xF }, 1, units);
        }

        /// <summary>
        /// Reads the records (sequence no, time, four positions, four speeds, four axis flags) whose
        /// sequence number is at least <paramref name="start"/>, then scales and tabulates them.
        /// </summary>
        public static DataTable Load(int start)
        {
            // Releases the previous load's records before new ones are allocated.
            FreeBlocks();
            var records = new List<IntPtr>();
            foreach (string line in File.ReadAllLines(recordsFile))
            {
                string[] cells = line.Split(',');
                int sequenceNo;
                // A line is skipped when it has fewer than 14 cells, its first cell is not an
                // integer or its number is below start. For example, with start 5, a line
                // beginning "3," is skipped.
                if (cells.Length < 14 || !int.TryParse(cells[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out sequenceNo) || sequenceNo < start)
                {
                    continue;
                }
                byte* record = Allocate(RecordSize);
                *(int*)record = sequenceNo;
                for (int i = 0; i < 9; i++)
                {
                    *(double*)(record + 8 + 8 * i) = double.Parse(cells[1 + i], CultureInfo.InvariantCulture);
                }
                for (int i = 0; i < 4; i++)
                {
                    *(int*)(record + 80 + 4 * i) = int.Parse(cells[10 + i], CultureInfo.InvariantCulture);
                }
                records.Add((IntPtr)record);
            }
            // At least one pointer slot is allocated, so an empty result still gets a valid array.
            var data = (SIM_DATA**)Allocate(IntPtr.Size * Math.Max(1, records.Count));
            for (int i = 0; i < records.Count; i++)
            {
                data[i] = (SIM_DATA*)records[i];
            }
            byte* axis = Allocate(4 * AxisBlockSize);
            for (int i = 0; i < 4; i++)
            {
                *(ushort*)(axis + 64 + AxisBlockSize * i) = (ushort)units[i];
            }
            Module1.ApplyUnitMultiplier(null, data, records.Count, (_C_IS_PAR_AXIS_*)axis);
            return Module1.CreateDataTable(null, data, records.Count);
        }

        /// <summary>
        /// Returns a zero-filled block and records it, so FreeBlocks can release it.
        /// </summary>
        private static byte* Allocate(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            blocks.Add(block);
            for (int i = 0; i < size; i++)
            {
                ((byte*)block)[i] = 0;
            }
            return (byte*)block;
        }

        private static void FreeBlocks()
        {
            foreach (IntPtr block in blocks)
            {
                Marshal.FreeHGlobal(block);
            }
            blocks.Clear();
        }
    }
}
