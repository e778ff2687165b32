/*
 * Shows a simulation result table in a grid and two trajectory graphs, and replays it row by row.
 * Update stops playback, adds the synthetic speed columns, and gives the same DataTable to both
 * graphs and the grid. During playback a stopwatch, plus the row and speed it started from, decide
 * on each timer tick which row is reached; PlayRow moves both graphs and the grid together. A row
 * the user picks in the grid moves the graphs instead, and movingByPlay stops each path from
 * triggering the other. Reload validates the inputs and raises ReloadEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MCSimulator.Simulator.Properties;

namespace MCSimulator.Simulator
{
    /// <summary>
    /// Simulator window: the result rows in a grid, two trajectory graphs and the playback
    /// controls. The host pushes each new result through Update before it shows the window, and
    /// asks for a new simulation through ReloadEvent.
    /// </summary>
    public class MainForm : Form
    {
        // 合成速度列の軸範囲(先頭軸, 末尾軸)。GraphUC の Y 軸リスト 8～17 の並びと一致させること
        private static readonly string[] SYNTHETIC_SPEED_AXES = { "00", "01", "02", "03", "11", "12", "13", "22", "23", "33" };

        // 合成速度列名の接頭辞
        private const string SYNTHETIC_SPEED_COLUMN = "SyntheticSpeed";

        // 軸数
        private const int AXIS_COUNT = 4;

        /// <summary>
        /// Handler signature for ReloadEvent; the sender passed is always this form.
        /// </summary>
        public delegate void ReloadEventHandler(object sender, ReloadEventArgs e);

        /// <summary>
        /// Raised when the user asks to simulate again from the start sequence number typed in
        /// the window.
        /// </summary>
        public event ReloadEventHandler ReloadEvent;

        /// <summary>
        /// 再シミュレーション要求の引数
        /// </summary>
        public class ReloadEventArgs : EventArgs
        {
            /// <summary>
            /// Filled from GetStartSequenceNoFromUI, so text that fails either Validator check
            /// arrives as 0.
            /// </summary>
            private readonly int startSequenceNo;
            /// <summary>
            /// The task number from the last Update, passed back unchanged.
            /// </summary>
            private readonly int taskNo;

            public ReloadEventArgs(int startSequenceNo, int taskNo)
            {
                this.startSequenceNo = startSequenceNo;
                this.taskNo = taskNo;
            }

            public int StartSequenceNo { get { return startSequenceNo; } }
            public int TaskNo { get { return taskNo; } }
        }

        /// <summary>
        /// Owns playTimer, so disposing it in Dispose also stops and releases the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its interval is cycle divided by play speed, but each tick works out the target row from
        /// the stopwatch, not from a count of ticks.
        /// </summary>
        private System.Windows.Forms.Timer playTimer;
        private System.Windows.Forms.FlowLayoutPanel toolPanel;
        private System.Windows.Forms.Label speedDispLabel;
        private System.Windows.Forms.TextBox playSpeedTextBox;
        private System.Windows.Forms.Button halfSpeedButton;
        private System.Windows.Forms.Button constantSpeedButton;
        private System.Windows.Forms.Button twiceSpeedButton;
        /// <summary>
        /// Play and Stop are never enabled together: Stop starts disabled, PlayButton_Click swaps
        /// them and ForceStopTimer swaps them back.
        /// </summary>
        private System.Windows.Forms.Button playButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Label startSeqNoLabel;
        /// <summary>
        /// Update overwrites this box with the host's value, and Reload reads it back.
        /// </summary>
        private System.Windows.Forms.TextBox startSeqNoTextBox;
        private System.Windows.Forms.Button reloadButton;
        private System.Windows.Forms.Label unitLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Grid row index equals DataTable row index, because SetGridColumns turns off sorting and
        /// rows cannot be added or deleted.
        /// </summary>
        private System.Windows.Forms.DataGridView resultGrid;
        private System.Windows.Forms.TableLayoutPanel graphTable;
        private GraphUC trackGraph1;
        private GraphUC trackGraph2;

        // ロガー(所有はホスト側)
        private MCLogger logger;

        // 表示中のシミュレーション結果
        private DataTable dataTable;

        // 表示中のタスク番号
        private int taskNo;

        // 補間周期[ms](再生速度 X1 のときの1行あたりの時間)
        private int cycle;

        // 再生位置(行番号)
        private int currentRow;

        // 再生(または速度変更)を始めた時点からの経過時間、その時の行と再生速度
        private readonly System.Diagnostics.Stopwatch playWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Row and speed at the moment the stopwatch was restarted; PlayTimer_Tick counts forward
        /// from this row.
        /// </summary>
        private int playStartRow;
        private float playSpeed;

        // 再生処理がグリッドの行を動かしている間 true
        private bool movingByPlay;

        /// <summary>
        /// No data is shown until the host calls Update.
        /// </summary>
        public MainForm(MCLogger log)
        {
            InitializeComponent();
            this.logger = log;
            // Graph 1 defaults to the first axis position on X (picker index 1) against the second
            // axis position on Y (picker index 1).
            InitGraph(trackGraph1, 1, 1, 1);
            // Graph 2 defaults to time on X (index 0) against Y index 11. That is the fourth
            // synthetic entry, "03": the composite speed of axes 1 to 4.
            InitGraph(trackGraph2, 2, 0, 11);
        }

        /// <summary>
        /// リソースの解放を行います
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // 破棄中の一覧が選択を解除しても、破棄済みのグラフを描かないようにする
            resultGrid.SelectionChanged -= new System.EventHandler(this.ResultGrid_SelectionChanged);
            // components holds playTimer; it is disposed only on an explicit Dispose, never from a
            // finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// Creates the controls and wires every event handler used below. Stop starts disabled and
        /// the grid is read-only with single full-row selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.playTimer = new System.Windows.Forms.Timer(this.components);
            this.toolPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.speedDispLabel = new System.Windows.Forms.Label();
            this.playSpeedTextBox = new System.Windows.Forms.TextBox();
            this.halfSpeedButton = new System.Windows.Forms.Button();
            this.constantSpeedButton = new System.Windows.Forms.Button();
            this.twiceSpeedButton = new System.Windows.Forms.Button();
            this.playButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.startSeqNoLabel = new System.Windows.Forms.Label();
            this.startSeqNoTextBox = new System.Windows.Forms.TextBox();
            this.reloadButton = new System.Windows.Forms.Button();
            this.unitLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.resultGrid = new System.Windows.Forms.DataGridView();
            this.graphTable = new System.Windows.Forms.TableLayoutPanel();
            this.trackGraph1 = new MCSimulator.Simulator.GraphUC();
            this.trackGraph2 = new MCSimulator.Simulator.GraphUC();
            this.toolPanel.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultGrid)).BeginInit();
            this.graphTable.SuspendLayout();
            this.SuspendLayout();
            // playTimer
            this.playTimer.Tick += new System.EventHandler(this.PlayTimer_Tick);
            // toolPanel
            this.toolPanel.AutoSize = true;
            this.toolPanel.Controls.Add(this.speedDispLabel);
            this.toolPanel.Controls.Add(this.playSpeedTextBox);
            this.toolPanel.Controls.Add(this.halfSpeedButton);
            this.toolPanel.Controls.Add(this.constantSpeedButton);
            this.toolPanel.Controls.Add(this.twiceSpeedButton);
            this.toolPanel.Controls.Add(this.playButton);
            this.toolPanel.Controls.Add(this.stopButton);
            this.toolPanel.Controls.Add(this.startSeqNoLabel);
            this.toolPanel.Controls.Add(this.startSeqNoTextBox);
            this.toolPanel.Controls.Add(this.reloadButton);
            this.toolPanel.Controls.Add(this.unitLabel);
            this.toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolPanel.Padding = new System.Windows.Forms.Padding(3);
            // speedDispLabel
            this.speedDispLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.speedDispLabel.AutoSize = true;
            this.speedDispLabel.Text = strings.SpeedDisp;
            // playSpeedTextBox
            this.playSpeedTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.playSpeedTextBox.Size = new System.Drawing.Size(60, 20);
            this.playSpeedTextBox.Text = "X1";
            // halfSpeedButton
            this.halfSpeedButton.AutoSize = true;
            this.halfSpeedButton.Text = strings.HalfSpeed;
            this.halfSpeedButton.Click += new System.EventHandler(this.HalfSpeedButton_Click);
            // constantSpeedButton
            this.constantSpeedButton.AutoSize = true;
            this.constantSpeedButton.Text = strings.ConstantSpeed;
            this.constantSpeedButton.Click += new System.EventHandler(this.ConstantSpeedButton_Click);
            // twiceSpeedButton
            this.twiceSpeedButton.AutoSize = true;
            this.twiceSpeedButton.Text = strings.TwiceSpeed;
            this.twiceSpeedButton.Click += new System.EventHandler(this.TwiceSpeedButton_Click);
            // playButton
            this.playButton.AutoSize = true;
            this.playButton.Text = "Play";
            this.playButton.Click += new System.EventHandler(this.PlayButton_Click);
            // stopButton
            this.stopButton.AutoSize = true;
            this.stopButton.Enabled = false;
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.StopButton_Click);
            // startSeqNoLabel
            this.startSeqNoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.startSeqNoLabel.AutoSize = true;
            this.startSeqNoLabel.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.startSeqNoLabel.Text = strings.CommandLine;
            // startSeqNoTextBox
            this.startSeqNoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.startSeqNoTextBox.Size = new System.Drawing.Size(50, 20);
            // reloadButton
            this.reloadButton.AutoSize = true;
            this.reloadButton.Text = "Reload";
            this.reloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
            // unitLabel
            this.unitLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.unitLabel.AutoSize = true;
            this.unitLabel.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            // splitContainer
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Panel1.Controls.Add(this.resultGrid);
            this.splitContainer.Panel2.Controls.Add(this.graphTable);
            this.splitContainer.Size = new System.Drawing.Size(984, 560);
            this.splitContainer.SplitterDistance = 470;
            // resultGrid
            this.resultGrid.AllowUserToAddRows = false;
            this.resultGrid.AllowUserToDeleteRows = false;
            this.resultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultGrid.MultiSelect = false;
            this.resultGrid.ReadOnly = true;
            this.resultGrid.RowHeadersVisible = false;
            this.resultGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.resultGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.ResultGrid_DataBindingComplete);
            this.resultGrid.SelectionChanged += new System.EventHandler(this.ResultGrid_SelectionChanged);
            // graphTable
            this.graphTable.ColumnCount = 1;
            this.graphTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.graphTable.Controls.Add(this.trackGraph1, 0, 0);
            this.graphTable.Controls.Add(this.trackGraph2, 0, 1);
            this.graphTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphTable.RowCount = 2;
            this.graphTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.graphTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // trackGraph1
            this.trackGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
            // trackGraph2
            this.trackGraph2.Dock = System.Windows.Forms.DockStyle.Fill;
            // MainForm
            this.ClientSize = new System.Drawing.Size(984, 600);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolPanel);
            this.Text = strings.TitleBar;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resultGrid)).EndInit();
            this.graphTable.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 新しいシミュレーション結果を表示します
        /// </summary>
        /// <remarks>
        /// The host calls this before every show, also with a table it passed before, so the
        /// synthetic speed columns are added only when missing and then refilled. gearCoor,
        /// mountAxis, num_of_task and unitMultiplier are not needed here: the host has already
        /// scaled the values with the unit multipliers.
        /// </remarks>
        public void Update(DataTable data, int unitNo, int nTaskNo, int nStartSequenceNo, int cycle, System.Drawing.Rectangle rect, int[] gearCoor, ulong[] mountAxis, int num_of_task, int[] unitMultiplier)
        {
            // Playback stops first, so no tick reads the old table while it is being replaced.
            ForceStopTimer();
            this.taskNo = nTaskNo;
            this.cycle = cycle;
            // Every new table starts from its first row.
            this.currentRow = 0;
            // Must run before the graphs and the grid receive the table, so the synthetic columns
            // exist when they bind.
            AddSyntheticSpeedColumns(data);

            // 単位。速度の単位は分からないので、Y 軸リストは位置(0～3)の分だけ与える(速度は "NaN" = 単位なし)
            string unitText = GetUnitText(unitNo);
            unitLabel.Text = strings.Position + " [" + unitText + "]";
            List<string> xTypes = new List<string>();
            List<string> yTypes = new List<string>();
            xTypes.Add(strings.TypeTime);
            // For unit 0 and four axes, xTypes becomes [time, mm, mm, mm, mm], matching X pickers
            // 0 to 4, and yTypes gets only the four position units.
            for (int i = 0; i < AXIS_COUNT; i++)
            {
                xTypes.Add(unitText);
                yTypes.Add(unitText);
            }

            // グラフ
            foreach (GraphUC graph in new GraphUC[] { trackGraph1, trackGraph2 })
            {
                graph.XAxisTypeList = xTypes;
                graph.YAxisTypeList = yTypes;
                graph.DataSource = data;
                // Cached drawing is dropped so nothing computed from the previous table is reused.
                graph.DeleteCache();
                graph.InitSimGraphControl(0);
            }

            // 一覧
            this.dataTable = data;
            // Binding raises DataBindingComplete, where SetGridColumns sets headers and formats.
            resultGrid.DataSource = data;
            // Moves only the grid; the graphs were just reset above.
            SelectGridRow(0);
            startSeqNoTextBox.Text = nStartSequenceNo.ToString();

            // 表示位置は最初の表示の時だけ反映する(ユーザーが動かした位置を保つ)
            if (!Visible && rect.Width > 0 && rect.Height > 0)
            {
                // Without Manual the form would choose its own location when first shown and
                // ignore Bounds.
                StartPosition = FormStartPosition.Manual;
                Bounds = rect;
            }
        }

        /// <summary>
        /// 入力値(再生速度、再生開始SEQNo)を検証します。不正な場合はメッセージを表示して false を返します
        /// </summary>
        public bool ValidateForm()
        {
            float fSpeed;
            int nStartNo;
            // Speed is checked first and, through short-circuiting, the sequence number only if
            // the speed passed, so at most one warning appears. Both parsed values are discarded.
            return ValidatePlaySpeed(out fSpeed) && ValidateStartSequenceNo(out nStartNo);
        }

        /// <summary>
        /// 再生を直ちに停止します
        /// </summary>
        public void ForceStopTimer()
        {
            // Calling it while already stopped changes nothing but the button states.
            playTimer.Stop();
            playButton.Enabled = true;
            stopButton.Enabled = false;
        }

        /// <summary>
        /// 画面に入力された再生開始SEQNoを返します。空欄や不正な値は 0(未設定)とします
        /// </summary>
        public int GetStartSequenceNoFromUI()
        {
            int nValue;
            // Unlike ValidateStartSequenceNo this shows no warning; any text failing either check
            // simply gives 0.
            if (Validator.IsValidStartSequenceNoFormat(startSeqNoTextBox.Text, out nValue) &&
                Validator.IsValidStartSequenceNoValue(nValue))
            {
                return nValue;
            }
            return 0;
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// Fills the axis pickers in the order GraphUC's switches expect (X: time, axis
        /// positions; Y: axis positions, axis speeds, the ten synthetic speeds) and selects a
        /// default pair so the graph shows at once.
        /// </summary>
        private void InitGraph(GraphUC graph, int number, int xIndex, int yIndex)
        {
            string[] positionNames = { strings.OneAxis, strings.TwoAxis, strings.ThreeAxis, strings.FourAxis };
            string[] speedNames = { strings.OneAxisSpeed, strings.TwoAxisSpeed, strings.ThreeAxisSpeed, strings.FourAxisSpeed };

            graph.GroupName = strings.Tracks + " " + number;
            graph.AutoScaling = true;
            graph.AxisTime = strings.Time;
            graph.AxisPosition0 = positionNames[0];
            graph.AxisPosition1 = positionNames[1];
            graph.AxisPosition2 = positionNames[2];
            graph.AxisPosition3 = positionNames[3];
            graph.AxisSpeed0 = speedNames[0];
            graph.AxisSpeed1 = speedNames[1];
            graph.AxisSpeed2 = speedNames[2];
            graph.AxisSpeed3 = speedNames[3];
            graph.AxisSyntheticSpeed = strings.SyntheticSpeed;

            // X picker: index 0 is time, indexes 1 to 4 are the axis positions.
            graph.XAxisNameList.Items.Add(strings.Time);
            graph.XAxisNameList.Items.AddRange(positionNames);
            // Y picker: indexes 0 to 3 are positions, 4 to 7 are speeds, and 8 to 17 are synthetic
            // speeds in SYNTHETIC_SPEED_AXES order.
            graph.YAxisNameList.Items.AddRange(positionNames);
            graph.YAxisNameList.Items.AddRange(speedNames);
            foreach (string axes in SYNTHETIC_SPEED_AXES)
            {
                graph.YAxisNameList.Items.Add(GetSyntheticSpeedName(axes));
            }
            graph.YAxisNameList.DropDownWidth = 120;
            // Set after the items exist, so the given indexes must lie inside the lists just
            // filled.
            graph.XAxisNameList.SelectedIndex = xIndex;
            graph.YAxisNameList.SelectedIndex = yIndex;
        }

        /// <summary>
        /// 合成速度の表示名。例: "01" は 1～2 軸の合成速度
        /// </summary>
        private static string GetSyntheticSpeedName(string axes)
        {
            // The digits are zero-based axis indexes, shown one-based: "13" gives first 2 and last
            // 4, so the name ends in "(2-4)", and "22" ends in "(3)".
            int first = axes[0] - '0' + 1;
            int last = axes[1] - '0' + 1;
            if (first == last)
            {
                return strings.SyntheticSpeed + " (" + first + ")";
            }
            return strings.SyntheticSpeed + " (" + first + "-" + last + ")";
        }

        /// <summary>
        /// Adds the columns SyntheticSpeed00..33 the Y pickers 8 to 17 plot, each the composite
        /// speed of axes i..j: the square root of the sum of the squared AxisSpeed values.
        /// </summary>
        private static void AddSyntheticSpeedColumns(DataTable data)
        {
            foreach (string axes in SYNTHETIC_SPEED_AXES)
            {
                if (!data.Columns.Contains(SYNTHETIC_SPEED_COLUMN + axes))
                {
                    data.Columns.Add(SYNTHETIC_SPEED_COLUMN + axes, typeof(double));
                }
            }

            // One buffer is reused for every row.
            double[] speed = new double[AXIS_COUNT];
            foreach (DataRow row in data.Rows)
            {
                for (int i = 0; i < AXIS_COUNT; i++)
                {
                    // The cast requires every AxisSpeed0 to AxisSpeed3 cell to hold a double;
                    // DBNull or another type throws InvalidCastException.
                    speed[i] = (double)row["AxisSpeed" + i];
                }
                foreach (string axes in SYNTHETIC_SPEED_AXES)
                {
                    double sum = 0.0;
                    // Example for "13": i runs from 1 to 3, so speeds 0, 3, 4, 0 give a sum of 9 +
                    // 16 + 0 = 25, and the column gets 5.
                    for (int i = axes[0] - '0'; i <= axes[1] - '0'; i++)
                    {
                        sum += speed[i] * speed[i];
                    }
                    row[SYNTHETIC_SPEED_COLUMN + axes] = Math.Sqrt(sum);
                }
            }
        }

        /// <summary>
        /// 単位番号(0:mm, 1:inch, 2:pulse)の表示文字列
        /// </summary>
        private static string GetUnitText(int unitNo)
        {
            // Any other unit number gives an empty unit text, and the label then shows empty
            // brackets.
            switch (unitNo)
            {
                case 0:
                    return strings.TypeMillimeter;
                case 1:
                    return strings.TypeInch;
                case 2:
                    return strings.TypePulse;
                default:
                    return "";
            }
        }

        private bool ValidatePlaySpeed(out float fSpeed)
        {
            string strText = playSpeedTextBox.Text;
            // Three checks in order (format, value range, digit count), each with its own message;
            // the first failure shows its warning and returns false.
            if (!Validator.IsValidPlaySpeedFormat(strText, out fSpeed))
            {
                return ShowInputError(strings.Error1, playSpeedTextBox);
            }
            if (!Validator.IsValidPlaySpeedValue(fSpeed))
            {
                return ShowInputError(strings.Error2, playSpeedTextBox);
            }
            if (!Validator.IsValidPlaySpeedDigits(strText))
            {
                return ShowInputError(strings.Error3, playSpeedTextBox);
            }
            // 表示を "X" + 数値 にそろえる
            string strFormatted;
            // The box is rewritten only when formatting succeeds; otherwise the typed text stays
            // and the speed still counts as valid.
            if (Validator.FormatPlaySpeed(strText, out strFormatted))
            {
                playSpeedTextBox.Text = strFormatted;
            }
            return true;
        }

        private bool ValidateStartSequenceNo(out int nStartNo)
        {
            // Format first, then range; nStartNo holds the parsed number even when the range check
            // fails.
            if (!Validator.IsValidStartSequenceNoFormat(startSeqNoTextBox.Text, out nStartNo))
            {
                return ShowInputError(strings.Error4, startSeqNoTextBox);
            }
            if (!Validator.IsValidStartSequenceNoValue(nStartNo))
            {
                return ShowInputError(strings.Error5, startSeqNoTextBox);
            }
            return true;
        }

        private bool ShowInputError(string message, TextBox textBox)
        {
            // The message box is modal; afterwards the offending text is focused and selected so
            // it can be retyped.
            MessageBox.Show(this, message, strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            textBox.Focus();
            textBox.SelectAll();
            // Always false, so validators can return this call directly.
            return false;
        }

        /// <summary>
        /// プリセットの再生速度を設定します。再生中なら周期も変更します
        /// </summary>
        private void SetPlaySpeed(float fSpeed)
        {
            // 小数点は Validator と同じく現在のカルチャのもの
            playSpeedTextBox.Text = "X" + fSpeed.ToString("R");
            // When stopped only the text changes, and PlayButton_Click validates it on the next
            // start. When playing, the interval changes and the clock restarts from the current
            // row, so rows already played are not recounted at the new speed.
            if (playTimer.Enabled)
            {
                playTimer.Interval = GetTimerInterval(fSpeed);
                StartPlayClock(fSpeed);
            }
        }

        /// <summary>
        /// 現在行から指定の速度で再生時間を計り始めます
        /// </summary>
        private void StartPlayClock(float fSpeed)
        {
            // Rebasing on the current row keeps PlayTimer_Tick's formula continuous after a speed
            // change or a user jump.
            playStartRow = currentRow;
            playSpeed = fSpeed;
            playWatch.Restart();
        }

        private int GetTimerInterval(float fSpeed)
        {
            // cycle divided by speed, rounded, never below 1 ms: cycle 10 at 0.5x gives 20; cycle
            // 1 at 4x gives 0.25, which rounds to 0 and is raised to 1.
            return Math.Max(1, (int)Math.Round(cycle / fSpeed));
        }

        /// <summary>
        /// 指定行まで再生し、一覧の現在行を合わせます
        /// </summary>
        private void PlayRow(int row)
        {
            // currentRow is set first. The grid move below raises SelectionChanged, which
            // SelectGridRow's flag makes the handler ignore.
            currentRow = row;
            trackGraph1.Play(row);
            trackGraph2.Play(row);
            SelectGridRow(row);
        }

        /// <summary>
        /// 一覧の現在行を移動します(グラフへは反映しない)
        /// </summary>
        private void SelectGridRow(int row)
        {
            // A row beyond the grid, including any row of an empty grid, is ignored.
            if (row >= resultGrid.Rows.Count)
            {
                return;
            }
            // 先頭の表示列のセルを現在セルにする(Mono の Columns.GetFirstColumn は null を返すため自前で探す)
            foreach (DataGridViewColumn column in resultGrid.Columns)
            {
                if (column.Visible)
                {
                    // Setting CurrentCell raises SelectionChanged during the assignment. The flag
                    // makes ResultGrid_SelectionChanged skip it, and finally clears the flag even
                    // if the assignment throws.
                    movingByPlay = true;
                    try
                    {
                        resultGrid.CurrentCell = resultGrid.Rows[row].Cells[column.Index];
                    }
                    finally
                    {
                        movingByPlay = false;
                    }
                    // Only the first visible column is needed; if no column is visible the current
                    // cell stays where it is.
                    break;
                }
            }
        }

        /// <summary>
        /// 一覧の列見出しと書式を設定します。行番号と結果の行番号を一致させるため並べ替えは禁止
        /// </summary>
        private void SetGridColumns()
        {
            string[] positionNames = { strings.OneAxis, strings.TwoAxis, strings.ThreeAxis, strings.FourAxis };
            string[] speedNames = { strings.OneAxisSpeed, strings.TwoAxisSpeed, strings.ThreeAxisSpeed, strings.FourAxisSpeed };
            string[] usedNames = { strings.UsedOneAxis, strings.UsedTwoAxis, strings.UsedThreeAxis, strings.UsedFourAxis };

            // Runs on every rebind, so every column, synthetic ones included, gets a fixed width,
            // no sorting, and three decimals for doubles (12.3456 shows as 12.346).
            foreach (DataGridViewColumn column in resultGrid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.Width = 70;
                if (column.ValueType == typeof(double))
                {
                    column.DefaultCellStyle.Format = "F3";
                }
            }
            // SetHeader skips names the table lacks, so missing columns cause no error.
            SetHeader("SequenceNo", strings.CommandLine);
            SetHeader("Time", strings.Time);
            for (int i = 0; i < AXIS_COUNT; i++)
            {
                SetHeader("AxisPosition" + i, positionNames[i]);
                SetHeader("AxisSpeed" + i, speedNames[i]);
                // The used-axis columns are named one-based (Axis1 to Axis4), while positions and
                // speeds are zero-based.
                SetHeader("Axis" + (i + 1), usedNames[i]);
            }
            foreach (string axes in SYNTHETIC_SPEED_AXES)
            {
                SetHeader(SYNTHETIC_SPEED_COLUMN + axes, GetSyntheticSpeedName(axes));
            }
            // 値の入らない列は表示しない
            foreach (string name in new string[] { "Speed", "Overlay1", "Overlay2" })
            {
                if (resultGrid.Columns.Contains(name))
                {
                    resultGrid.Columns[name].Visible = false;
                }
            }
        }

        private void SetHeader(string columnName, string text)
        {
            if (resultGrid.Columns.Contains(columnName))
            {
                resultGrid.Columns[columnName].HeaderText = text;
            }
        }

        #endregion

        #region コントロールイベント

        private void PlayButton_Click(object sender, EventArgs e)
        {
            float fSpeed;
            // No table, an empty table or a rejected speed leaves playback stopped; in the last
            // case a warning has already been shown.
            if (dataTable == null || dataTable.Rows.Count == 0 || !ValidatePlaySpeed(out fSpeed))
            {
                return;
            }
            // 最終行まで再生済みなら先頭から再生する
            if (currentRow >= dataTable.Rows.Count - 1)
            {
                // With 100 rows and currentRow at 99, playback starts over at row 0 and the graphs
                // are redrawn there.
                PlayRow(0);
            }
            // Interval and clock are set before Start, so the first tick measures from now.
            playTimer.Interval = GetTimerInterval(fSpeed);
            StartPlayClock(fSpeed);
            playTimer.Start();
            playButton.Enabled = false;
            stopButton.Enabled = true;
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            ForceStopTimer();
        }

        private void PlayTimer_Tick(object sender, EventArgs e)
        {
            // Stops once the last row is current: with 100 rows, currentRow 99 makes 100 >= 100.
            if (dataTable == null || currentRow + 1 >= dataTable.Rows.Count)
            {
                ForceStopTimer();
                return;
            }
            // 経過時間×速度÷周期で到達する行へ進む(タイマーの分解能によらず速度を保つため行を飛ばすことがある)
            int row = playStartRow + (int)(playWatch.Elapsed.TotalMilliseconds * playSpeed / cycle);
            // A tick landing on the row already shown does nothing. The target is clamped to the
            // last row, so the next tick stops playback.
            if (row > currentRow)
            {
                PlayRow(Math.Min(row, dataTable.Rows.Count - 1));
            }
        }

        private void HalfSpeedButton_Click(object sender, EventArgs e)
        {
            SetPlaySpeed(0.5F);
        }

        private void ConstantSpeedButton_Click(object sender, EventArgs e)
        {
            SetPlaySpeed(1F);
        }

        private void TwiceSpeedButton_Click(object sender, EventArgs e)
        {
            SetPlaySpeed(2F);
        }

        private void ReloadButton_Click(object sender, EventArgs e)
        {
            // Raised only when both inputs pass validation and someone has subscribed;
            // ValidateForm may also reformat the speed text.
            if (ValidateForm() && ReloadEvent != null)
            {
                // taskNo comes from the last Update, so the host reloads the same task.
                ReloadEvent(this, new ReloadEventArgs(GetStartSequenceNoFromUI(), taskNo));
            }
        }

        /// <summary>
        /// 一覧で選んだ行をグラフに反映します(再生による移動は PlayRow が反映済み)
        /// </summary>
        private void ResultGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Skips moves made through SelectGridRow, calls before any Update, and moments with no
            // current row.
            if (movingByPlay || dataTable == null || resultGrid.CurrentRow == null)
            {
                return;
            }
            int row = resultGrid.CurrentRow.Index;
            // Ignores a grid row that has no table row behind it.
            if (row < dataTable.Rows.Count)
            {
                currentRow = row;
                // During playback the clock is rebased on the chosen row, so play continues from
                // there instead of jumping back to where the stopwatch was counting.
                if (playTimer.Enabled)
                {
                    // 再生中なら選んだ行から再生を続ける
                    StartPlayClock(playSpeed);
                }
                // The graphs get the row directly and are refreshed, not through the Play path
                // that PlayRow uses.
                trackGraph1.SelectedRow = row;
                trackGraph1.RefreshGraph();
                trackGraph2.SelectedRow = row;
                trackGraph2.RefreshGraph();
            }
        }

        private void ResultGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Headers and formats are applied only after binding, once the grid has its columns
            // for the table.
            SetGridColumns();
        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            // Forwarded once when the user finishes a resize drag, not for every intermediate
            // size.
            trackGraph1.ResizeEnd();
            trackGraph2.ResizeEnd();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer so no tick runs while the window closes.
            ForceStopTimer();
        }

        #endregion
    }
}
