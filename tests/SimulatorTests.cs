/*
 * Drives the simulator's main window through the Module1 entry points and the SimHost test host,
 * using a small CSV of ten motion records written to a temporary file for each test. Each test
 * goes through Run, which starts the host with the file and one unit exponent per axis, runs its
 * checks on this thread, and stops the host even when a check fails. Private controls are reached
 * by reflection on MainForm's fields, and timer-driven playback is moved on by pumping the message
 * loop. All tests share one static host and window, so the assembly turns off parallel test runs.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Example;
using MCSimulator.Simulator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The simulator window driven through Module1, the way the start program joins it.
    /// </summary>
    public unsafe class SimulatorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own temporary file,
        /// filled by the constructor and deleted by Dispose.
        /// </summary>
        private readonly string file = Path.GetTempFileName();

        public SimulatorTests()
        {
            // Sequence numbers 1..5, two records each.
            var text = new StringBuilder("seq,time,p0,p1,p2,p3,s0,s1,s2,s3,a1,a2,a3,a4\n");
            // Rows i = 0..9 give sequence 1 + i / 2 (1,1,2,2,…,5,5), time i × 0.01, positions p0 =
            // 12500 + i and p1 = 25000 + i with p2 = 7 and p3 = 8, speeds s0 = 3 + i and s1 = 4 +
            // i with s2 = 12 and s3 = 0, and the last four columns fixed at 1, 0, 2, -1.
            for (int i = 0; i < 10; i++)
            {
                // The invariant culture keeps the decimal point of the time column a dot whatever
                // the machine's locale, so the comma-separated layout stays intact.
                text.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},{2},{3},7,8,{4},{5},12,0,1,0,2,-1\n",
                    1 + i / 2, i * 0.01, 12500 + i, 25000 + i, 3 + i, 4 + i);
            }
            File.WriteAllText(file, text.ToString());
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        private static MainForm Form
        {
            // Takes the window through Module1.GetMainForm, passing the address four bytes into
            // the form manager as a FormHolder pointer.
            get { return Module1.GetMainForm((Module1.FormHolder*)((byte*)SimHost.FormManager + 4)); }
        }

        private static T Find<T>(string name) where T : Control
        {
            // Reads a private instance field of MainForm by name; a misspelt name makes GetField
            // return null, and the call then throws a NullReferenceException.
            return (T)typeof(MainForm).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Form);
        }

        private static DataTable ShownTable
        {
            // The table bound to resultGrid carries the SyntheticSpeed columns, which the table
            // from SimHost.Load does not have.
            get { return (DataTable)Find<DataGridView>("resultGrid").DataSource; }
        }

        private static void Pump(int milliseconds)
        {
            // Runs the message loop for a span of wall-clock time so that timer ticks and posted
            // events are handled on this thread; the 5 ms sleep keeps the loop from spinning.
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        private void Run(int[] units, Action check)
        {
            SimHost.Start(file, units);
            try
            {
                check();
            }
            finally
            {
                // Stopping in finally keeps a failed assertion from leaving the window running
                // into the next test.
                SimHost.Stop();
            }
        }

        [Fact]
        public void RecordsBecomeATableScaledByTheUnitExponents()
        {
            // Exponents {3, 0, 1, 2} divide each axis by 10 to that power: 12500 / 10³ = 12.5,
            // 25000 / 10⁰ = 25000, 7 / 10¹ = 0.7, 8 / 10² = 0.08, and axis 0's speed 3 / 10³ =
            // 0.003, so speeds take the same exponent as positions.
            Run(new[] { 3, 0, 1, 2 }, () =>
            {
                DataTable table = SimHost.Load(1);
                // Eighteen columns in this order; No, Speed and the two overlays have no matching
                // column in the CSV.
                Assert.Equal(new[] { "No", "SequenceNo", "Time", "Speed", "AxisPosition0", "AxisPosition1", "AxisPosition2",
                    "AxisPosition3", "AxisSpeed0", "AxisSpeed1", "AxisSpeed2", "AxisSpeed3", "Overlay1", "Overlay2",
                    "Axis1", "Axis2", "Axis3", "Axis4" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(10, table.Rows.Count);
                DataRow row = table.Rows[0];
                // No counts rows from 0, while SequenceNo keeps the file's value.
                Assert.Equal(0, row["No"]);
                Assert.Equal(1, row["SequenceNo"]);
                Assert.Equal(12.5, (double)row["AxisPosition0"], 9);
                Assert.Equal(25000.0, (double)row["AxisPosition1"]);
                Assert.Equal(0.7, (double)row["AxisPosition2"], 9);
                Assert.Equal(0.08, (double)row["AxisPosition3"], 9);
                Assert.Equal(0.003, (double)row["AxisSpeed0"], 9);
                // Speed has no source column, so it stays DBNull.
                Assert.Equal(DBNull.Value, row["Speed"]);
                // The values 1, 0, 2, -1 become true, false, true, true: any nonzero value counts
                // as true.
                Assert.Equal(new object[] { true, false, true, true }, new[] { row["Axis1"], row["Axis2"], row["Axis3"], row["Axis4"] });
            });
        }

        [Fact]
        public void TheWindowShowsTheResultWithItsSyntheticSpeeds()
        {
            // All exponents are zero, so values are shown as written.
            Run(new int[4], () =>
            {
                Assert.True(Form.Visible);
                // IsMainFormVisible answers with the int 1 for a shown window, not a bool.
                Assert.Equal(1, Module1.IsMainFormVisible(SimHost.FormManager));
                DataTable table = ShownTable;
                Assert.Equal(10, table.Rows.Count);
                // Row 1 has axis speeds s0 = 4, s1 = 5, s2 = 12, s3 = 0. SyntheticSpeedAB is the
                // root of the sum of squares of the speeds of axes A through B: 00 is 4, 01 is
                // √(16 + 25) ≈ 6.403, 03 is √(16 + 25 + 144) ≈ 13.601, 13 is √(25 + 144) = 13, and
                // 33 is s3 alone, 0.
                DataRow row = table.Rows[1];
                Assert.Equal(4.0, (double)row["SyntheticSpeed00"], 9);
                Assert.Equal(Math.Sqrt(4 * 4 + 5 * 5), (double)row["SyntheticSpeed01"], 9);
                Assert.Equal(Math.Sqrt(4 * 4 + 5 * 5 + 12 * 12), (double)row["SyntheticSpeed03"], 9);
                Assert.Equal(Math.Sqrt(5 * 5 + 12 * 12), (double)row["SyntheticSpeed13"], 9);
                Assert.Equal(0.0, (double)row["SyntheticSpeed33"]);
            });
        }

        [Fact]
        public void PlayAdvancesTheRowsUntilForceStopTimer()
        {
            Run(new int[4], () =>
            {
                var grid = Find<DataGridView>("resultGrid");
                var speed = Find<TextBox>("playSpeedTextBox");
                // X0.1 plays at a tenth of real time, so after 300 ms the current row must have
                // left row 0 without reaching the last row.
                speed.Text = "X0.1";
                Find<Button>("playButton").PerformClick();
                Pump(300);
                int reached = grid.CurrentCell.RowIndex;
                Assert.InRange(reached, 1, 8);
                // After ForceStopTimer, another 200 ms of pumping must leave the row where it was,
                // and the play button must be enabled again for the second run.
                Module1.ForceStopTimer(SimHost.FormManager);
                Pump(200);
                Assert.Equal(reached, grid.CurrentCell.RowIndex);
                Assert.True(Find<Button>("playButton").Enabled);

                // At X100 the 10 ms cycle is 0.1 ms a row: the first tick after 100 ms reaches the
                // end, however slowly the timer ticks.
                speed.Text = "X100";
                Find<Button>("playButton").PerformClick();
                System.Threading.Thread.Sleep(100);
                // Pumps messages until the first tick moves the row, then expects that single jump
                // to land on row 9, the last.
                while (grid.CurrentCell.RowIndex == reached)
                {
                    Application.DoEvents();
                }
                Assert.Equal(9, grid.CurrentCell.RowIndex);
            });
        }

        [Fact]
        public void ChoosingAnotherAxisRedrawsItsGraph()
        {
            Run(new int[4], () =>
            {
                var graph = Find<GraphUC>("trackGraph1");
                // The plot inside GraphUC sits in its private SimGraphUC field; its
                // YTicsStringTable holds the tick values of the vertical axis.
                var plot = (SimulatorGraphUC)typeof(GraphUC).GetField("SimGraphUC",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(graph);
                Pump(100);
                // Only AxisPosition1 reaches 25009 (25000 + 9), so the top tick of the graph first
                // shown covers that column's range.
                Assert.True((double)plot.YTicsStringTable.Rows.Cast<DataRow>().Last()["Value"] >= 25009);
                // Vertical axis: axis 1 speed, 3..12.
                graph.YAxisNameList.SelectedIndex = 4;
                Pump(100);
                // After the switch the top tick falls between 12 and 20, far below the earlier
                // 25009.
                Assert.InRange((double)plot.YTicsStringTable.Rows.Cast<DataRow>().Last()["Value"], 12, 20);
                // The fixed sequence numbers are switched apart from the following ones.
                graph.ShowSEQNumber = false;
                Assert.False(graph.ShowSEQNumber);
                Assert.True(graph.ShowFollowSEQNumber);
            });
        }

        [Fact]
        public void GetStartSequenceNoFollowsTheTaskAndTheWindow()
        {
            Run(new int[4], () =>
            {
                CFormManager* fm = SimHost.FormManager;
                var startBox = Find<TextBox>("startSeqNoTextBox");
                startBox.Text = "4";
                // A start of 4 in the box is returned for task 1, while an entry of 0 gives 1.
                Assert.Equal(4, Module1.GetStartSequenceNo(fm, 1));
                startBox.Text = "0";
                Assert.Equal(1, Module1.GetStartSequenceNo(fm, 1));
                startBox.Text = "4";
                // Another task starts again from 1 unless a reload is running.
                Assert.Equal(1, Module1.GetStartSequenceNo(fm, 2));
                *(int*)((byte*)fm + 32) = 1;
                *(int*)((byte*)fm + 28) = 3;
                // With the int at offset 32 set to 1, the call returns the int at offset 28, here
                // 3, instead of the box's 4; the flag is set back to 0 before the host stops.
                Assert.Equal(3, Module1.GetStartSequenceNo(fm, 1));
                *(int*)((byte*)fm + 32) = 0;
            });
        }

        [Fact]
        public void ReloadAsksTheHostForDataFromTheNewStart()
        {
            Run(new int[4], () =>
            {
                Find<TextBox>("startSeqNoTextBox").Text = "3";
                // Reloading from 3 keeps sequences 3, 4 and 5, two records each, so six rows come
                // back with SequenceNo 3 first; the new start is left at offset 28 and the int at
                // offset 32 is cleared.
                Find<Button>("reloadButton").PerformClick();
                DataTable table = ShownTable;
                Assert.Equal(6, table.Rows.Count);
                Assert.Equal(3, table.Rows[0]["SequenceNo"]);
                Assert.Equal(3, *(int*)((byte*)SimHost.FormManager + 28));
                Assert.Equal(0, *(int*)((byte*)SimHost.FormManager + 32));
            });
        }

        [Fact]
        public void ValidateMainFormRefusesABadEntryWithItsMessage()
        {
            Run(new int[4], () =>
            {
                var speed = Find<TextBox>("playSpeedTextBox");
                // 0.001 is below the 0.01 minimum, so validation shows exactly one message and
                // returns 0.
                speed.Text = "X0.001";
                int result = 1;
                Assert.Single(Dialogs.Answering(() => result = Module1.ValidateMainForm(SimHost.FormManager)));
                Assert.Equal(0, result);
                // A lower-case x is accepted, written back as X2.5, and passes with 1 and no
                // dialog.
                speed.Text = "x2.5";
                Assert.Empty(Dialogs.Answering(() => result = Module1.ValidateMainForm(SimHost.FormManager)));
                Assert.Equal(1, result);
                Assert.Equal("X2.5", speed.Text);
            });
        }

        [Fact]
        public void InterpreterCodesPickTheirMessageIcons()
        {
            // The first argument is passed as null; each code maps to a fixed icon, and the cast
            // value 99, which has no mapping, gets MessageBoxIcon.None.
            Assert.Equal(MessageBoxIcon.Information, Module1.GetErrorIcon(null, CCommandInterpreter.LastErrorType.CE_ERROR_ALARM_OFF));
            Assert.Equal(MessageBoxIcon.Error, Module1.GetErrorIcon(null, CCommandInterpreter.LastErrorType.CE_ERROR_PARAMNG));
            Assert.Equal(MessageBoxIcon.Error, Module1.GetErrorIcon(null, CCommandInterpreter.LastErrorType.CE_ERROR_INPUTSTP2));
            Assert.Equal(MessageBoxIcon.None, Module1.GetErrorIcon(null, (CCommandInterpreter.LastErrorType)99));
            Assert.Equal(MessageBoxIcon.Information, Module1.GetWarningIcon(null, CCommandInterpreter.LastWarningType.CW_WARNING_NOT));
            Assert.Equal(MessageBoxIcon.Warning, Module1.GetWarningIcon(null, CCommandInterpreter.LastWarningType.CW_WARNING_INPUTSTP));
            Assert.Equal(MessageBoxIcon.None, Module1.GetWarningIcon(null, (CCommandInterpreter.LastWarningType)99));
        }

        [Fact]
        public void LoggerEndsOnceAndSafelyTwice()
        {
            var log = new MCLogger();
            Assert.True(log.GetLogger() != null);
            // A second End after the first does no harm and GetLogger stays null; Dispose still
            // comes afterwards.
            log.End();
            log.End();
            Assert.True(log.GetLogger() == null);
            log.Dispose();
        }

        [Fact]
        public void ValidatorRules()
        {
            float speed;
            // The X prefix is optional, but a digit must come before the point: '.5' passes and
            // 'X.5' fails, as do a negative value and two points.
            Assert.True(Validator.IsValidPlaySpeedFormat("X2.5", out speed));
            Assert.Equal(2.5f, speed);
            Assert.True(Validator.IsValidPlaySpeedFormat(".5", out speed));
            Assert.False(Validator.IsValidPlaySpeedFormat("X.5", out speed));
            Assert.False(Validator.IsValidPlaySpeedFormat("X-1", out speed));
            Assert.False(Validator.IsValidPlaySpeedFormat("1.2.3", out speed));
            // Values run from 0.01 to 100 inclusive with at most two decimal places, so X0.25
            // passes and X0.125 fails.
            Assert.True(Validator.IsValidPlaySpeedValue(0.01f));
            Assert.True(Validator.IsValidPlaySpeedValue(100f));
            Assert.False(Validator.IsValidPlaySpeedValue(0.001f));
            Assert.False(Validator.IsValidPlaySpeedValue(100.5f));
            Assert.True(Validator.IsValidPlaySpeedDigits("X0.25"));
            Assert.False(Validator.IsValidPlaySpeedDigits("X0.125"));
            string formatted;
            // FormatPlaySpeed turns the prefix into upper case.
            Assert.True(Validator.FormatPlaySpeed("x2", out formatted));
            Assert.Equal("X2", formatted);
            int start;
            // Start sequence numbers take plain digits up to 500; 501, a minus sign or an X prefix
            // is refused.
            Assert.True(Validator.IsValidStartSequenceNoFormat("500", out start));
            Assert.True(Validator.IsValidStartSequenceNoValue(start));
            Assert.False(Validator.IsValidStartSequenceNoValue(501));
            Assert.False(Validator.IsValidStartSequenceNoFormat("-1", out start));
            Assert.False(Validator.IsValidStartSequenceNoFormat("X1", out start));
        }
    }
}
