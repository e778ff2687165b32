/*
 * Wraps an inner SimulatorGraphUC with two combo pickers, for the horizontal and vertical axes,
 * and a strip of labels that shows the selected row's values. Each picker's SelectedIndex is
 * turned into three things: a DataSource column name, a display name and an axis type.
 * DisplayGraphParam pushes all three into the inner graph and then formats the two readouts,
 * switching a value to E notation when its f1 text is too long. ShowSettings hides or shows the
 * picker strip and grows or shrinks the chart area to match. Set DataSource and the selected row
 * first, then call InitSimGraphControl, Play, RefreshGraph or DisplayGraphParam so the labels
 * follow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

namespace MCSimulator.Simulator
{
    /// <summary>
    /// Composite panel that wraps a SimulatorGraphUC with two axis pickers and a value readout. The
    /// pickers' SelectedIndex drives the plotted column names, the display names and the axis
    /// types, so the combo item order must match every switch below.
    /// </summary>
    [ToolboxBitmap(typeof(SimulatorGraphUC), "Icon")]
    public class GraphUC : UserControl
    {
        // 表示項目数がこの値を超えたら指数表示する
        private const int DISP_NUM_THRESHOLD = 7;

        // 指数表示時の書式文字列
        private const string FORMAT_EXPONENT_STRING = "E1";

        // X座標,Y座標表示時の書式文字列
        private const string FORMAT_DISPLAY_POINT_STRING = "{0:f1}";

        // 未定
        private const string UNDEFINED_VALUE = "NaN";

        /// <summary>
        /// Designer component container released in Dispose; InitializeComponent shown here never
        /// assigns it, so it stays null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox GraphGroupBox;
        private System.Windows.Forms.Panel GraphPanel;
        private System.Windows.Forms.Label YAxisValue;
        private System.Windows.Forms.Label XAxisValue;
        private System.Windows.Forms.Label YParamLabel;
        private System.Windows.Forms.Label XParamLabel;
        private System.Windows.Forms.Panel AxisSettingPanel;
        /// <summary>
        /// Public, and InitializeComponent adds no items to it; whatever items are placed here must
        /// follow the index order 0 to 17 used by GetSelectedYAxisName, GetColumnNameFromYIndex and
        /// YAxisTypeList.
        /// </summary>
        public System.Windows.Forms.ComboBox YAxisNameList;
        private System.Windows.Forms.Label YAxisNameLabel;
        private System.Windows.Forms.Label XAxisNameLabel;
        /// <summary>
        /// Public like the Y picker; its item order must follow the indices 0 to 4 used by
        /// GetSelectedXAxisName, GetColumnNameFromXIndex and XAxisTypeList.
        /// </summary>
        public System.Windows.Forms.ComboBox XAxisNameList;
        /// <summary>
        /// Inner graph that does the drawing; most graph properties on this panel simply forward to
        /// it.
        /// </summary>
        private SimulatorGraphUC SimGraphUC;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Indexed by the same SelectedIndex as the matching combo box. Entry n gives the axis type
        /// for combo item n.
        /// </summary>
        private List<string> xAxisTypeList;
        /// <summary>
        /// Same indexing rule as xAxisTypeList, but for the Y picker; when null, the Y axis type
        /// becomes "NaN".
        /// </summary>
        private List<string> yAxisTypeList;

        /// <summary>
        /// リソースの解放を行います
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created only when designer components need it, so it can be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs after the component container is released, so the base control and its child
            // controls are disposed last.
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphUC));
            this.GraphGroupBox = new System.Windows.Forms.GroupBox();
            this.GraphPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.YAxisValue = new System.Windows.Forms.Label();
            this.YParamLabel = new System.Windows.Forms.Label();
            this.XAxisValue = new System.Windows.Forms.Label();
            this.XParamLabel = new System.Windows.Forms.Label();
            this.AxisSettingPanel = new System.Windows.Forms.Panel();
            this.YAxisNameList = new System.Windows.Forms.ComboBox();
            this.XAxisNameList = new System.Windows.Forms.ComboBox();
            this.YAxisNameLabel = new System.Windows.Forms.Label();
            this.XAxisNameLabel = new System.Windows.Forms.Label();
            this.SimGraphUC = new MCSimulator.Simulator.SimulatorGraphUC();
            this.GraphGroupBox.SuspendLayout();
            this.GraphPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.AxisSettingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // GraphGroupBox
            // 
            this.GraphGroupBox.Controls.Add(this.GraphPanel);
            this.GraphGroupBox.Controls.Add(this.AxisSettingPanel);
            this.GraphGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphGroupBox.Location = new System.Drawing.Point(0, 0);
            this.GraphGroupBox.Name = "GraphGroupBox";
            this.GraphGroupBox.Size = new System.Drawing.Size(350, 203);
            this.GraphGroupBox.TabIndex = 0;
            this.GraphGroupBox.TabStop = false;
            this.GraphGroupBox.Text = "軌跡表示1";
            // 
            // GraphPanel
            // 
            this.GraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.GraphPanel.BackColor = System.Drawing.SystemColors.Control;
            this.GraphPanel.Controls.Add(this.SimGraphUC);
            this.GraphPanel.Controls.Add(this.flowLayoutPanel1);
            this.GraphPanel.Location = new System.Drawing.Point(3, 36);
            this.GraphPanel.Margin = new System.Windows.Forms.Padding(0);
            this.GraphPanel.Name = "GraphPanel";
            this.GraphPanel.Size = new System.Drawing.Size(344, 164);
            this.GraphPanel.TabIndex = 21;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.flowLayoutPanel1.Controls.Add(this.YAxisValue);
            this.flowLayoutPanel1.Controls.Add(this.YParamLabel);
            this.flowLayoutPanel1.Controls.Add(this.XAxisValue);
            this.flowLayoutPanel1.Controls.Add(this.XParamLabel);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(344, 13);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // YAxisValue
            // 
            this.YAxisValue.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.YAxisValue.Location = new System.Drawing.Point(284, 0);
            this.YAxisValue.Margin = new System.Windows.Forms.Padding(0);
            this.YAxisValue.Name = "YAxisValue";
            this.YAxisValue.Size = new System.Drawing.Size(60, 13);
            this.YAxisValue.TabIndex = 3;
            this.YAxisValue.Text = "123456789";
            this.YAxisValue.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // YParamLabel
            // 
            this.YParamLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.YParamLabel.AutoSize = true;
            this.YParamLabel.Location = new System.Drawing.Point(161, 1);
            this.YParamLabel.Margin = new System.Windows.Forms.Padding(0);
            this.YParamLabel.Name = "YParamLabel";
            this.YParamLabel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.YParamLabel.Size = new System.Drawing.Size(123, 12);
            this.YParamLabel.TabIndex = 2;
            this.YParamLabel.Text = "Interpolation Speed";
            this.YParamLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // XAxisValue
            // 
            this.XAxisValue.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
            this.XAxisValue.Location = new System.Drawing.Point(101, 0);
            this.XAxisValue.Margin = new System.Windows.Forms.Padding(0);
            this.XAxisValue.Name = "XAxisValue";
            this.XAxisValue.Size = new System.Drawing.Size(60, 13);
            this.XAxisValue.TabIndex = 1;
            this.XAxisValue.Text = "123456789";
            this.XAxisValue.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // XParamLabel
            // 
            this.XParamLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
            this.XParamLabel.AutoSize = true;
            this.XParamLabel.Location = new System.Drawing.Point(75, 1);
            this.XParamLabel.Margin = new System.Windows.Forms.Padding(0);
            this.XParamLabel.Name = "XParamLabel";
            this.XParamLabel.Size = new System.Drawing.Size(26, 12);
            this.XParamLabel.TabIndex = 0;
            this.XParamLabel.Text = "XXX";
            this.XParamLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // AxisSettingPanel
            // 
            this.AxisSettingPanel.Controls.Add(this.YAxisNameList);
            this.AxisSettingPanel.Controls.Add(this.XAxisNameList);
            this.AxisSettingPanel.Controls.Add(this.YAxisNameLabel);
            this.AxisSettingPanel.Controls.Add(this.XAxisNameLabel);
            this.AxisSettingPanel.Location = new System.Drawing.Point(3, 13);
            this.AxisSettingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AxisSettingPanel.Name = "AxisSettingPanel";
            this.AxisSettingPanel.Size = new System.Drawing.Size(243, 22);
            this.AxisSettingPanel.TabIndex = 20;
            // 
            // YAxisNameList
            // 
            this.YAxisNameList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.YAxisNameList.FormattingEnabled = true;
            this.YAxisNameList.Location = new System.Drawing.Point(155, 0);
            this.YAxisNameList.Name = "YAxisNameList";
            this.YAxisNameList.Size = new System.Drawing.Size(57, 20);
            this.YAxisNameList.TabIndex = 20;
            this.YAxisNameList.SelectedIndexChanged += new System.EventHandler(this.YAxisNameList_SelectedIndexChanged);
            // 
            // XAxisNameList
            // 
            this.XAxisNameList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.XAxisNameList.FormattingEnabled = true;
            this.XAxisNameList.Location = new System.Drawing.Point(38, 0);
            this.XAxisNameList.Name = "XAxisNameList";
            this.XAxisNameList.Size = new System.Drawing.Size(57, 20);
            this.XAxisNameList.TabIndex = 17;
            this.XAxisNameList.SelectedIndexChanged += new System.EventHandler(this.XAxisNameList_SelectedIndexChanged);
            // 
            // YAxisNameLabel
            // 
            this.YAxisNameLabel.AutoSize = true;
            this.YAxisNameLabel.Location = new System.Drawing.Point(123, 3);
            this.YAxisNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.YAxisNameLabel.Name = "YAxisNameLabel";
            this.YAxisNameLabel.Size = new System.Drawing.Size(29, 12);
            this.YAxisNameLabel.TabIndex = 19;
            this.YAxisNameLabel.Text = "縦軸";
            // 
            // XAxisNameLabel
            // 
            this.XAxisNameLabel.AutoSize = true;
            this.XAxisNameLabel.Location = new System.Drawing.Point(6, 3);
            this.XAxisNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.XAxisNameLabel.Name = "XAxisNameLabel";
            this.XAxisNameLabel.Size = new System.Drawing.Size(29, 12);
            this.XAxisNameLabel.TabIndex = 18;
            this.XAxisNameLabel.Text = "横軸";
            // 
            // SimGraphUC
            // 
            this.SimGraphUC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SimGraphUC.BackBufferImage = ((System.Drawing.Bitmap)(resources.GetObject("SimGraphUC.BackBufferImage")));
            this.SimGraphUC.BackColor = System.Drawing.SystemColors.Window;
            this.SimGraphUC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SimGraphUC.CacheAxisImage = null;
            this.SimGraphUC.DataSource = null;
            this.SimGraphUC.FollowSEQFont = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimGraphUC.GraphColor = System.Drawing.Color.HotPink;
            this.SimGraphUC.GraphMargin = new System.Windows.Forms.Padding(8, 0, 8, 12);
            this.SimGraphUC.GraphPadding = new System.Windows.Forms.Padding(45, 10, 10, 17);
            this.SimGraphUC.GridColor = System.Drawing.Color.Gray;
            this.SimGraphUC.GridDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.SimGraphUC.LabelFont = new System.Drawing.Font("MS UI Gothic", 8F);
            this.SimGraphUC.Location = new System.Drawing.Point(0, 15);
            this.SimGraphUC.Margin = new System.Windows.Forms.Padding(0);
            this.SimGraphUC.Name = "SimGraphUC";
            this.SimGraphUC.SEQColName = "SequenceNo";
            this.SimGraphUC.SEQFont = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimGraphUC.Size = new System.Drawing.Size(344, 149);
            this.SimGraphUC.TabIndex = 1;
            this.SimGraphUC.TicsFont = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimGraphUC.UseAutoScaling = false;
            this.SimGraphUC.XAxisColor = System.Drawing.Color.DimGray;
            this.SimGraphUC.XAxisName = "XTestString";
            this.SimGraphUC.XAxisPosition = MCSimulator.Simulator.SimulatorGraphUC.xPosList.Bottom;
            this.SimGraphUC.XAxisType = "param";
            this.SimGraphUC.XColName = "X";
            this.SimGraphUC.XMajorTics = 10000D;
            this.SimGraphUC.XTicsStringTable = null;
            this.SimGraphUC.YAxisColor = System.Drawing.Color.DimGray;
            this.SimGraphUC.YAxisName = "YTestString";
            this.SimGraphUC.YAxisPosition = MCSimulator.Simulator.SimulatorGraphUC.yPosList.Left;
            this.SimGraphUC.YAxisType = "param";
            this.SimGraphUC.YColName = "Y";
            this.SimGraphUC.YMajorTics = 05000D;
            this.SimGraphUC.YTicsStringTable = null;
            // 
            // GraphUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GraphGroupBox);
            this.Name = "GraphUC";
            this.Size = new System.Drawing.Size(350, 203);
            this.GraphGroupBox.ResumeLayout(false);
            this.GraphPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.AxisSettingPanel.ResumeLayout(false);
            this.AxisSettingPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion   //コンポーネント デザイナで生成されたコード

        /// <summary>
        /// Stores the list reference itself, so later edits to that list are seen the next time
        /// GetColumnTypeFromXIndex runs; setting it does not update the graph until
        /// DisplayGraphParam is called.
        /// </summary>
        [Category("コントロール設定"), Description("X軸に表示される単位のリストを取得・設定します")]
        public List<string> XAxisTypeList
        {
            get { return this.xAxisTypeList; }
            set { this.xAxisTypeList = value; }
        }

        /// <summary>
        /// Same as XAxisTypeList, read by GetColumnTypeFromYIndex for the Y picker.
        /// </summary>
        [Category("コントロール設定"), Description("Y軸に表示される単位のリストを取得・設定します")]
        public List<string> YAxisTypeList
        {
            get { return this.yAxisTypeList; }
            set { this.yAxisTypeList = value; }
        }


        /// <summary>
        /// Read-only pass-through to the inner graph's tick table; InitializeComponent sets that
        /// table to null.
        /// </summary>
        [Category("コントロール設定"), Description("Ｘ軸に表示される目盛のリストを取得・設定します")]
        public DataTable GetXAxisTicksTable
        {
            get { return SimGraphUC.XTicsStringTable; }
        }

        /// <summary>
        /// Read-only pass-through for the Y tick table, also set to null in InitializeComponent.
        /// </summary>
        [Category("コントロール設定"), Description("Ｙ軸に表示される目盛のリストを取得・設定します")]
        public DataTable GetYAxisTicksTable
        {
            get { return SimGraphUC.YTicsStringTable; }
        }

        /// <summary>
        /// Text drawn on the group box frame; the designer default is the caption set in
        /// InitializeComponent.
        /// </summary>
        [Category("コントロール設定")]
        [Description("グラフコントロール枠に描画されるグループ名を取得・設定します")]
        public String GroupName
        {
            get { return GraphGroupBox.Text; }
            set { GraphGroupBox.Text = value; }
        }

        /// <summary>
        /// The default of true matches the designer layout, where the picker strip is visible and
        /// GraphPanel starts just below it at Y 36.
        /// </summary>
        [Category("コントロール設定"), Description("設定項目を表示するかどうかを取得・設定します"), DefaultValue(true) ]
        public Boolean ShowSettings
        {
            get { return AxisSettingPanel.Visible; }
            set
            {
                // The shift runs only on a real change, so setting the same value twice never
                // moves the panel twice.
                if( AxisSettingPanel.Visible != value )
                { 
                    //軸設定領域が非表示のときはGraphPanelを設定パネルの領域まで広げる
                    Point temPoint = GraphPanel.Location;
                    // Showing the settings moves the chart down and shrinks it by the settings
                    // panel height. Hiding them does the reverse. With the designer sizes, hiding
                    // moves GraphPanel from Y 36 to 14 and grows it from 164 to 186.
                    if( value == true )
                    { 
                        // Both the height change and the move use the strip height, 22 in the
                        // designer, so panel bottom stays fixed while its top moves.
                        GraphPanel.Height -= AxisSettingPanel.Height;
                        temPoint.Y += AxisSettingPanel.Height;
                        GraphPanel.Location = temPoint;
                    }
                    else
                    {
                        // Reverse of the show branch: grow by the strip height and move up by the
                        // same amount, so GraphPanel takes over the strip's area.
                        GraphPanel.Height += AxisSettingPanel.Height;
                        temPoint.Y -= AxisSettingPanel.Height;
                        GraphPanel.Location = temPoint;
                    }
                
                    // Tells the inner graph that its size has finished changing after GraphPanel
                    // was resized.
                    ResizeEnd();
                }
                // Visibility is set after the panel has been moved and ResizeEnd has run.
                AxisSettingPanel.Visible = value; 
            }
        }

        /// <summary>
        /// Forwarded to the inner graph with no local state.
        /// </summary>
        [Category("コントロール設定"), Description("グラフに固定シーケンスナンバーを表示するかどうかを取得・設定します"), DefaultValue(true) ]
        public Boolean ShowSEQNumber
        {
            get { return SimGraphUC.ShowSEQNumber; }
            set { SimGraphUC.ShowSEQNumber = value; }
        }
        
        /// <summary>
        /// Forwarded to the inner graph with no local state.
        /// </summary>
        [Category("コントロール設定"), Description("グラフに追従シーケンスナンバーを表示するかどうかを取得・設定します"), DefaultValue(true) ]
        public Boolean ShowFollowSEQNumber
        {
            get { return SimGraphUC.ShowFollowSEQNumber; }
            set { SimGraphUC.ShowFollowSEQNumber = value; }
        }

        /// <summary>
        /// Setting this does not refresh the readouts; call DisplayGraphParam or
        /// InitSimGraphControl afterwards. The table needs columns named as GetColumnNameFromXIndex
        /// and GetColumnNameFromYIndex return, holding doubles.
        /// </summary>
        [Category("コントロール設定"), Description("グラフ描画に使用されるデータソースを取得・設定します")]
        public DataTable DataSource
        {
            get { return SimGraphUC.DataSource; }
            set { SimGraphUC.DataSource = value; }
        }

        /// <summary>
        /// Forwards the inner graph's CanRefresh flag; InitSimGraphControl sets it to false before
        /// it returns.
        /// </summary>
        [Category("コントロール設定")]
        [Description("グラフコントロール枠に描画されるグループ名を取得・設定します")]
        public bool CanRefresh
        {
            get { return SimGraphUC.CanRefresh; }
            set { SimGraphUC.CanRefresh = value; }
        }
        
        /// <summary>
        /// Maps to the inner graph's UseAutoScaling, which the designer starts as false.
        /// </summary>
        [Category("コントロール設定"),
          Description("グラフの描画領域の自動設定を行うかどうかを設定します")]
        public Boolean AutoScaling
        {
            get { return SimGraphUC.UseAutoScaling; }
            set {
                    SimGraphUC.UseAutoScaling = value;
                }
        }
        

        /// <summary>
        /// DisplayGraphParam overwrites this with GetSelectedXAxisName on every run, so a value set
        /// here lasts only until the next refresh.
        /// </summary>
        [Category("コントロール設定"), Description("水平座標表示ラベルに設定されている文字列を取得・設定します")]
        public string XParamLabelText
        {
            get { return XParamLabel.Text; }
            set { XParamLabel.Text = value; }
        }

        /// <summary>
        /// Likewise overwritten by GetSelectedYAxisName on every DisplayGraphParam run.
        /// </summary>
        [Category("コントロール設定"), Description("垂直座標表示ラベルに設定されている文字列を取得・設定します")]
        public string YParamLabelText
        {
            get { return YParamLabel.Text; }
            set { YParamLabel.Text = value; }
        }

        [Category("コントロール設定"), Description("水平座標ラベルの表示状態を取得・設定します")]
        [DefaultValue(true)]
        public Boolean ShowXLabel
        {
            // Reads only the name label. The setter keeps the name label and the value label in
            // step.
            get { return XParamLabel.Visible; }
            set { 
                    XParamLabel.Visible = value;
                    XAxisValue.Visible = value;
                }
        }

        /// <summary>
        /// The getter reads only the name label, while the setter sets both the name label and the
        /// value label, as for ShowXLabel.
        /// </summary>
        [Category("コントロール設定"), Description("垂直座標ラベルの表示状態を取得・設定します")]
        [DefaultValue(true)]
        public Boolean ShowYLabel
        {
            get { return YParamLabel.Visible; }
            set { 
                    YParamLabel.Visible = value;
                    YAxisValue.Visible = value;
                }
        }
        
        /// <summary>
        /// InitSimGraphControl and DisplayGraphParam both overwrite this text, so it holds a set
        /// value only until either one runs.
        /// </summary>
        [Category("コントロール設定"), Description("水平座標ラベルに表示する値を取得・設定します")]
        public string DisplayXValue
        {
            get { return XAxisValue.Text; }
            set { XAxisValue.Text = value; }
        }

        /// <summary>
        /// Overwritten in the same way as DisplayXValue by InitSimGraphControl and
        /// DisplayGraphParam.
        /// </summary>
        [Category("コントロール設定"), Description("垂直座標値ラベルに表示する値を取得・設定します")]
        public string DisplayYValue
        {
            get { return YAxisValue.Text; }
            set { YAxisValue.Text = value; }
        }

        [Category("コントロール設定"), Description("現在のグラフのコマンド行を設定します")]
        public Int32 SelectedRow
        {
            // Write-only. It does not update the readouts; DisplayGraphParam reads this row the
            // next time it runs.
            set { 
                    SimGraphUC.SelectedRowNumber = value;
                }
        }

        /// <summary>
        /// Forwarded to the inner graph; the designer sets 8, 0, 8, 12.
        /// </summary>
        [Category("グラフ描画部設定")]
        [Description("グラフ描画部のマージンを設定します")]
        public Padding GraphMargin
        {
            get { return SimGraphUC.GraphMargin; }
            set { SimGraphUC.GraphMargin = value; }
        }
        
        /// <summary>
        /// Forwarded to the inner graph; the designer sets 45, 10, 10, 17.
        /// </summary>
        [Category("グラフ描画部設定")]
        [Description("グラフ描画部のパディングを設定します")]
        public Padding GraphPadding
        {
            get { return SimGraphUC.GraphPadding; }
            set { SimGraphUC.GraphPadding = value; }
        }

        /// <summary>
        /// Display name for the X name label, read from the Axis* properties so their set or
        /// localized names appear. Returns "NaN" for SelectedIndex -1 or above 4.
        /// </summary>
        [Category("グラフ軸設定")]
        [Description("選択されているX軸の表示名を取得します")]
        public String GetSelectedXAxisName
        {
            get
            {
                // This start value is never returned, because every path through the switch
                // assigns axisName.
                String axisName = "";
                // Index 0 is time and 1 to 4 are the four axis positions. This must match the
                // combo items, GetColumnNameFromXIndex and XAxisTypeList.
                switch( XAxisNameList.SelectedIndex)
                {
                    case 0:
                        axisName = this.AxisTime;
                    break;
                    case 1:
                        axisName = this.AxisPosition0;
                    break;
                    case 2:
                        axisName = this.AxisPosition1;
                    break;
                    case 3:
                        axisName = this.AxisPosition2;
                    break;
                    case 4:
                        axisName = this.AxisPosition3;
                    break;
                    default:
                        axisName = UNDEFINED_VALUE;
                    break;
                }
                return axisName;
            }
        }

        /// <summary>
        /// Y display name: 0 to 3 are positions, 4 to 7 are per-axis speeds, 8 to 17 are synthetic
        /// speeds, and anything else gives "NaN".
        /// </summary>
        [Category("グラフ軸設定")]
        [Description("選択されているY軸の表示名を取得します")]
        public String GetSelectedYAxisName
        {
            get
            {
                String axisName = "";
                // Indices 8 to 17 all show the single AxisSyntheticSpeed name, while
                // GetColumnNameFromYIndex maps each of them to a different SyntheticSpeed column.
                // The label therefore cannot tell those ten series apart.
                switch (YAxisNameList.SelectedIndex)
                {
                    case 0:
                        axisName = this.AxisPosition0;
                        break;
                    case 1:
                        axisName = this.AxisPosition1;
                        break;
                    case 2:
                        axisName = this.AxisPosition2;
                        break;
                    case 3:
                        axisName = this.AxisPosition3;
                        break;
                    case 4:
                        axisName = this.AxisSpeed0;
                        break;
                    case 5:
                        axisName = this.AxisSpeed1;
                        break;
                    case 6:
                        axisName = this.AxisSpeed2;
                        break;
                    case 7:
                        axisName = this.AxisSpeed3;
                        break;
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                        axisName = this.AxisSyntheticSpeed;
                        break;
                     default:
                         axisName = UNDEFINED_VALUE;
                        break;
                }
                return axisName;
            }
        }

        /// <summary>
        /// Column name that the inner graph and the X readout use. The suffix is zero-based, one
        /// less than the index: index 2 gives "AxisPosition1", and index 0 gives "Time".
        /// </summary>
        [Category("グラフ軸設定")]
        [Description("選択されているX軸の表示名を取得します")]
        public String GetColumnNameFromXIndex
        {
            get
            {
                String axisName = "";
                // These names must match DataSource column names. With no selection the result is
                // "NaN", and indexing a row by that name throws unless such a column exists.
                switch( XAxisNameList.SelectedIndex)
                {
                    case 0:
                        axisName = "Time";
                        break;
                    case 1:
                        axisName = "AxisPosition" + "0";
                        break;
                    case 2:
                        axisName = "AxisPosition" + "1";
                        break;
                    case 3:
                        axisName = "AxisPosition" + "2";
                        break;
                    case 4:
                        axisName = "AxisPosition" + "3";
                        break;
                    default:
                        axisName = UNDEFINED_VALUE;
                        break;
                }
                return axisName;
            }
        }

        /// <summary>
        /// Y column name: index 5 gives "AxisSpeed1", and index 12 gives "SyntheticSpeed11". Any
        /// index above 17, or -1, gives "NaN".
        /// </summary>
        [Category("グラフ軸設定")]
        [Description("選択されているY軸の表示名を取得します")]
        public String GetColumnNameFromYIndex
        {
            get
            {
                String axisName = "";
                // The two digits after SyntheticSpeed follow the combo order 00, 01, 02, 03, 11,
                // 12, 13, 22, 23, 33, which gives ten entries at indices 8 to 17.
                switch (YAxisNameList.SelectedIndex)
                {
                    case 0:
                        axisName = "AxisPosition" + "0";
                        break;
                    case 1:
                        axisName = "AxisPosition" + "1";
                        break;
                    case 2:
                        axisName = "AxisPosition" + "2";
                        break;
                    case 3:
                        axisName = "AxisPosition" + "3";
                        break;
                    case 4:
                        axisName = "AxisSpeed" + "0";
                        break;
                    case 5:
                        axisName = "AxisSpeed" + "1";
                        break;
                    case 6:
                        axisName = "AxisSpeed" + "2";
                        break;
                    case 7:
                        axisName = "AxisSpeed" + "3";
                        break;
                    case 8:
                        axisName = "SyntheticSpeed00";
                        break;
                    case 9:
                        axisName = "SyntheticSpeed01";
                        break;
                    case 10:
                        axisName = "SyntheticSpeed02";
                        break;
                    case 11:
                        axisName = "SyntheticSpeed03";
                        break;
                    case 12:
                        axisName = "SyntheticSpeed11";
                        break;
                    case 13:
                        axisName = "SyntheticSpeed12";
                        break;
                    case 14:
                        axisName = "SyntheticSpeed13";
                        break;
                    case 15:
                        axisName = "SyntheticSpeed22";
                        break;
                    case 16:
                        axisName = "SyntheticSpeed23";
                        break;
                    case 17:
                        axisName = "SyntheticSpeed33";
                        break;
                    default:
                        axisName = UNDEFINED_VALUE;
                        break;
                }
                return axisName;
            }
        }

        /// <summary>
        /// Example: with a three-entry list and SelectedIndex 3, the bounds test fails (3 &gt; 2),
        /// so the type is "NaN" and no exception is thrown.
        /// </summary>
        private String GetColumnTypeFromXIndex
        {
            get
            {
                // Returns "NaN" when no type list is set or when the selection lies outside it.
                // This covers -1 for no selection and lists shorter than the combo.
                if (xAxisTypeList != null && (0 <= this.XAxisNameList.SelectedIndex &&
                                              this.XAxisNameList.SelectedIndex <= xAxisTypeList.Count - 1))
                {
                    return this.xAxisTypeList[this.XAxisNameList.SelectedIndex];
                }
                return UNDEFINED_VALUE;
            }
        }

        /// <summary>
        /// Same bounds rule as GetColumnTypeFromXIndex, applied to the Y picker and yAxisTypeList.
        /// </summary>
        private String GetColumnTypeFromYIndex
        {
            get
            {
                // The null test comes first, so Count is never read on a null list.
                if (yAxisTypeList != null && (0 <= this.YAxisNameList.SelectedIndex &&
                                              this.YAxisNameList.SelectedIndex <= yAxisTypeList.Count - 1))
                {
                    return this.yAxisTypeList[this.YAxisNameList.SelectedIndex];
                }
                return UNDEFINED_VALUE;
            }
        }

        /// <summary>
        /// Localizable, so the designer can store a per-culture value; the defaults come from the
        /// backing fields below.
        /// </summary>
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisTime { get { return axisTime; } set { axisTime = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisPosition0 { get { return axisPosition0; } set { axisPosition0 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisPosition1 { get { return axisPosition1; } set { axisPosition1 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisPosition2 { get { return axisPosition2; } set { axisPosition2 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisPosition3 { get { return axisPosition3; } set { axisPosition3 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSpeed { get { return axisSpeed; } set { axisSpeed = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSpeed0 { get { return axisSpeed0; } set { axisSpeed0 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSpeed1 { get { return axisSpeed1; } set { axisSpeed1 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSpeed2 { get { return axisSpeed2; } set { axisSpeed2 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSpeed3 { get { return axisSpeed3; } set { axisSpeed3 = value; } }
        [Category("グラフ軸名設定"), Description("表示用軸名を取得・設定します"), Localizable(true)]
        public string AxisSyntheticSpeed { get { return axisSyntheticSpeed; } set { axisSyntheticSpeed = value; } }
        /// <summary>
        /// When the E-notation switch triggers, the text produced with these formats is fed back
        /// through Double.Parse. Each format must therefore produce a plain number in the current
        /// culture.
        /// </summary>
        public string XAxisFormat { get { return xAxisFormat; } set { xAxisFormat = value; } }
        /// <summary>
        /// Same rule as XAxisFormat: the formatted Y text must parse back as a double when the E
        /// switch triggers.
        /// </summary>
        public string YAxisFormat { get { return yAxisFormat; } set { yAxisFormat = value; } }

        /// <summary>
        /// Default display names, used by GetSelectedXAxisName and GetSelectedYAxisName until a
        /// property setter replaces them.
        /// </summary>
        private string axisTime = "Time";
        private string axisPosition0 = "Axis1";
        private string axisPosition1 = "Axis2";
        private string axisPosition2 = "Axis3";
        private string axisPosition3 = "Axis4";
        private string axisSpeed = "Speed";
        private string axisSpeed0 = "Axis 1 Speed";
        private string axisSpeed1 = "Axis 2 Speed";
        private string axisSpeed2 = "Axis 3 Speed";
        private string axisSpeed3 =  "Axis 4 Speed";
        private string axisSyntheticSpeed = "SynSpeed";
        /// <summary>
        /// Both defaults equal FORMAT_DISPLAY_POINT_STRING, so by default the length test and the
        /// shown text use the same f1 format.
        /// </summary>
        private string xAxisFormat = "{0:f1}";
        private string yAxisFormat = "{0:f1}";

        /// <summary>
        /// Builds the child controls, then links the inner graph back to this panel.
        /// </summary>
        public GraphUC() 
        {
            InitializeComponent();
            // Back-reference so the inner graph can reach this panel. It can only be set once
            // InitializeComponent has created SimGraphUC.
            SimGraphUC.graphUC = this;
        }
        
        /// <summary>
        /// グラフコントロールの初期化を行います
        /// </summary>
        /// <param name="selectRowNum">初期設定時の表示行デフォルト値</param>
        public void InitSimGraphControl(int selectRowNum)
        {
            // 座標名を設定する
            SimGraphUC.CanRefresh = true;
            // The column names are assigned while CanRefresh is true. It is left false when this
            // method returns.
            SimGraphUC.XColName = GetColumnNameFromXIndex;
            SimGraphUC.YColName = GetColumnNameFromYIndex;
            SimGraphUC.CanRefresh = false;

            // 1行目の描画が正しく表示されるよう、表示行を先に補正する
            if( selectRowNum < 1)
            {
                // Any value below 1, including negatives, becomes 0, and 0 passes through
                // unchanged. Values at or past Rows.Count are not clamped and throw when the row
                // is read below.
                selectRowNum = 0;
            }
            
            // 基本情報を更新
            SimGraphUC.SelectedRowNumber = selectRowNum;
            // With no data, both readouts show "NaN" instead of indexing a row.
            if (this.DataSource == null || this.DataSource.Rows.Count == 0)
            {
                XAxisValue.Text = UNDEFINED_VALUE;
                YAxisValue.Text = UNDEFINED_VALUE;
            }
            else
            {
                // GetColumnNameFromXIndex never yields an empty string, so when rows exist this
                // read always runs, and selectRowNum must be below Rows.Count.
                if (SimGraphUC.XColName != "")
                {
                    // This text is the raw cell ToString(). DisplayGraphParam, called next,
                    // replaces it with the formatted text when a selection exists.
                    XAxisValue.Text = DataSource.Rows[selectRowNum][SimGraphUC.XColName].ToString();
                }
                if (SimGraphUC.YColName != "")
                {
                    // Same read for the Y column at the same row; cell ToString() is shown
                    // unformatted until DisplayGraphParam replaces it.
                    YAxisValue.Text = DataSource.Rows[selectRowNum][SimGraphUC.YColName].ToString();
                }
            }


            // グラフのパラメータ表示を更新
            DisplayGraphParam();

            // サイズを設定
            SimGraphUC.ResizeEnd();
        }

        /// <summary>
        /// グラフコントロールのキャッシュイメージを削除します
        /// </summary>
        public void DeleteCache()
        {
            // Forwards to the inner graph; this panel keeps no cache of its own.
            SimGraphUC.DeleteCache();
        }

        #region グラフ描画動作メソッド
        /// <summary>
        /// Plays the inner graph from selectNum, then refreshes the readouts from whatever
        /// SimGraphUC.SelectedRowNumber holds once Play returns.
        /// </summary>
        public void Play(int selectNum)
        {
            SimGraphUC.Play(selectNum);
            DisplayGraphParam();
        }

        #endregion//グラフ描画動作メソッド
        
        #region 描画したグラフのパラメータを更新する
        /// <summary>
        /// Syncs the graph's columns, names and types with the pickers, then rewrites the readouts
        /// for SimGraphUC.SelectedRowNumber. Set the row before calling this. It runs on every
        /// picker change, after Play and after RefreshGraph.
        /// </summary>
        public void DisplayGraphParam()
        {
            //DataGridのフォーカス行，表示名を更新
            SimGraphUC.XColName = GetColumnNameFromXIndex;
            // These are reassigned on every call, so the inner graph always uses the columns of
            // the current picker selection.
            SimGraphUC.YColName = GetColumnNameFromYIndex;
            // Uses the combo item text, which can differ from the Axis* names that
            // GetSelectedXAxisName puts on the readout label.
            SimGraphUC.XAxisName = XAxisNameList.Text;
            SimGraphUC.YAxisName = YAxisNameList.Text;
            // Types come from the type lists and become "NaN" when a list is null or shorter than
            // the selected index.
            SimGraphUC.XAxisType = GetColumnTypeFromXIndex;
            SimGraphUC.YAxisType = GetColumnTypeFromYIndex;

            // Stay "NaN" when there is no data source, no rows or no selection for that axis.
            String xValueText = UNDEFINED_VALUE;
            String yValueText = UNDEFINED_VALUE;

            // The name labels are updated before the data check, so they change even when there is
            // no DataSource.
            XParamLabelText = GetSelectedXAxisName;
            YParamLabelText = GetSelectedYAxisName;

            // With no table, both readouts fall back to "NaN" and no row is read.
            if (DataSource == null)
            {
                XAxisValue.Text = xValueText;
                YAxisValue.Text = yValueText;
            }
            else
            {
                // X表示処理
                if (0 <= this.XAxisNameList.SelectedIndex && 0 < DataSource.Rows.Count)
                {
                    //X座標表示
                    double posValue = (double)DataSource.Rows[SimGraphUC.SelectedRowNumber][GetColumnNameFromXIndex];
                    // The cell must hold a boxed double. A DBNull or any other boxed type throws
                    // InvalidCastException on the cast above. The length test uses the fixed f1
                    // format, not XAxisFormat, so the switch point does not move when the display
                    // format changes.
                    xValueText = string.Format(this.XAxisFormat, posValue);
                    //桁数判定　ｆ１表示で桁数が閾値を超える場合、E表示へ切り替える
                    if (DISP_NUM_THRESHOLD < string.Format(FORMAT_DISPLAY_POINT_STRING, posValue).Length)
                    {
                        // Worked example: 123456.7 gives "123456.7" under f1, which is 8
                        // characters and over the 7 limit, so it becomes "1.2E+005". 12345.67
                        // gives "12345.7", 7 characters, and stays as formatted. A minus sign
                        // counts too: -12345.6 switches to E notation.
                        xValueText = Double.Parse(xValueText).ToString(FORMAT_EXPONENT_STRING);
                    }
                    // Shows either the formatted text or its E-notation form, whichever the length
                    // test chose.
                    XAxisValue.Text = xValueText;
                }
                else
                {
                    // Reached when nothing is selected for X or the table has no rows; the readout
                    // shows "NaN".
                    XAxisValue.Text = xValueText;
                }

                // Y表示処理
                if (0 <= this.YAxisNameList.SelectedIndex && DataSource != null && 0 < DataSource.Rows.Count)
                {
                    //Y座標表示
                    double posValue = (double)DataSource.Rows[SimGraphUC.SelectedRowNumber][GetColumnNameFromYIndex];
                    // Same rule as the X readout, formatted with YAxisFormat. The cell must hold a
                    // double, and the E switch triggers above 7 characters under f1.
                    yValueText = string.Format(this.YAxisFormat, posValue);
                    //桁数判定　ｆ１表示で桁数が閾値を超える場合、E表示へ切り替える
                    if (DISP_NUM_THRESHOLD < string.Format(FORMAT_DISPLAY_POINT_STRING, posValue).Length)
                    {
                        // Same round trip as for X: YAxisFormat text is parsed back into a double,
                        // then written with one decimal in E notation.
                        yValueText = Double.Parse(yValueText).ToString(FORMAT_EXPONENT_STRING);
                    }
                    // Shows either the formatted text or its E-notation form for Y.
                    YAxisValue.Text = yValueText;
                       

                }
                else
                {
                    // Reached when nothing is selected for Y or the table has no rows; the readout
                    // shows "NaN".
                    YAxisValue.Text = yValueText;
                }
            }
        }
        #endregion//描画したグラフのパラメータを更新する

        #region その他描画処理編

        /// <summary>
        /// サイズが変わりきった時に呼ばれる処理
        /// </summary>
        public void ResizeEnd()
        {
            // Forwards to the inner graph; ShowSettings calls this after it moves GraphPanel.
            SimGraphUC.ResizeEnd();
        }

        /// <summary>
        /// グラフ更新処理
        /// </summary>
        public void RefreshGraph()
        {
            // Redraws first, then refreshes the labels, so both reflect the same selected row.
            using (Graphics g = SimGraphUC.CreateGraphics())
            {
                // Draws with a Graphics created for the inner graph; the using block disposes it
                // right after Refresh.
                SimGraphUC.Refresh(g);
            }
            DisplayGraphParam();
        }

        #endregion//その他描画処理編

        #region コントロールイベント
        /// <summary>
        /// This also fires when the index changes from code, for example when the list is filled.
        /// DisplayGraphParam then runs with whatever DataSource is set at that moment.
        /// </summary>
        private void XAxisNameList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of X selection, from the user or from code, re-syncs columns, names and
            // readouts.
            DisplayGraphParam();
        }

        /// <summary>
        /// Same as the X handler: a change of Y selection re-syncs the graph and both readouts.
        /// </summary>
        private void YAxisNameList_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayGraphParam();
        }
        #endregion//コントロール

    }
}
