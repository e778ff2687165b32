/*
 * Draws a trajectory of two DataTable columns, one X value and one Y value per row, up to the
 * selected row, with a marker and sequence number labels. BuildCache reads both columns, picks
 * axis ranges and tick steps, turns every row into a pixel point, and draws the background, grid,
 * ticks and captions into a cache bitmap. DrawGraph copies that cache into a back buffer the size
 * of the client area and adds the line, labels and marker; OnPaint copies the back buffer to the
 * screen. Layout changes drop the cache so the next draw rebuilds it, while a new selected row
 * only redraws over the existing cache.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;

namespace MCSimulator.Simulator
{
    /// <summary>
    /// Plots the rows of DataSource as an X/Y trajectory (X = XColName, Y = YColName) on a grid
    /// with axes, ticks and sequence number labels. Grid and axes are kept in CacheAxisImage; the
    /// whole picture is drawn into BackBufferImage, which OnPaint copies to the screen.
    /// </summary>
    public class SimulatorGraphUC : UserControl
    {
        // X軸の描画位置
        public enum xPosList { Bottom, Top }
        // Y軸の描画位置
        public enum yPosList { Left, Right }

        // 目盛線の長さ(pixel)
        private const int TIC_LENGTH = 3;
        // 自動スケーリング時の目盛数の目安
        private const int AUTO_TICS = 5;
        // 目盛数がこの値を超えたら目盛間隔を自動で決める
        private const int MAX_TICS = 50;
        // 未定
        private const string UNDEFINED_VALUE = "NaN";

        // 親パネルへの参照
        public GraphUC graphUC;

        /// <summary>
        /// After EnsureBackBuffer this is always the client size, at least 1×1; on a size change it
        /// is replaced, not resized.
        /// </summary>
        private Bitmap backBufferImage;
        /// <summary>
        /// Background, grid, axes and captions at the back buffer's size; null means BuildCache
        /// must run before the next draw.
        /// </summary>
        private Bitmap cacheAxisImage;
        private DataTable dataSource;
        /// <summary>
        /// The ticks drawn by the last BuildCache, as Value and Text rows.
        /// </summary>
        private DataTable xTicsStringTable;
        private DataTable yTicsStringTable;
        /// <summary>
        /// While false, property changes only mark the control for repainting; while true they also
        /// redraw the back buffer at once.
        /// </summary>
        private bool canRefresh = false;
        private bool useAutoScaling = false;
        private bool showSEQNumber = true;
        private bool showFollowSEQNumber = true;
        /// <summary>
        /// Index of the last row drawn; it may exceed the row count, because DrawGraph clamps it.
        /// </summary>
        private int selectedRowNumber = 0;
        private string xColName = "X";
        private string yColName = "Y";
        private string seqColName = "SequenceNo";
        private string xAxisName = "";
        private string yAxisName = "";
        /// <summary>
        /// "NaN" means no unit, so Caption shows the axis name alone.
        /// </summary>
        private string xAxisType = UNDEFINED_VALUE;
        private string yAxisType = UNDEFINED_VALUE;
        private xPosList xAxisPosition = xPosList.Bottom;
        private yPosList yAxisPosition = yPosList.Left;
        /// <summary>
        /// Used as the tick step only without auto scaling. At or below zero, or when it would give
        /// more than MAX_TICS ticks, CalcRange picks a 1-2-5 step instead.
        /// </summary>
        private double xMajorTics = 10000D;
        private double yMajorTics = 5000D;
        private Color graphColor = Color.HotPink;
        private Color gridColor = Color.Gray;
        private DashStyle gridDashStyle = DashStyle.Dot;
        private Color xAxisColor = Color.DimGray;
        private Color yAxisColor = Color.DimGray;
        private Font labelFont;
        private Font ticsFont;
        private Font seqFont;
        private Font followSEQFont;
        /// <summary>
        /// Margin plus padding on each side bound the plot area: with the defaults it starts 53 px
        /// from the left and ends 29 px above the bottom.
        /// </summary>
        private Padding graphMargin = new Padding(8, 0, 8, 12);
        private Padding graphPadding = new Padding(45, 10, 10, 17);

        // キャッシュ作成時に求める描画情報
        private Rectangle plotArea;
        /// <summary>
        /// Filled by CalcRange: min and max are whole multiples of the step, and max is kept above
        /// min for the pixel mapping.
        /// </summary>
        private double xMin, xMax, xStep, yMin, yMax, yStep;
        /// <summary>
        /// Null after DeleteCache, which makes DrawGraph rebuild it.
        /// </summary>
        private PointF[] points;        // 各行の描画位置(値の無い行はNaN)
        private string[] seqTexts;      // 各行のシーケンスナンバー(列が無ければnull)

        public SimulatorGraphUC()
        {
            // Opaque and user-painted, so the background is not erased first; OnPaint covers the
            // whole client area from the back buffer.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
            // All four fonts start as the control's own font until set.
            labelFont = ticsFont = seqFont = followSEQFont = Font;
        }

        #region プロパティ

        // ダブルバッファ用イメージと軸・グリッドのキャッシュイメージ
        public Bitmap BackBufferImage { get { return backBufferImage; } set { backBufferImage = value; } }
        public Bitmap CacheAxisImage { get { return cacheAxisImage; } set { cacheAxisImage = value; } }
        // データソースと表示状態 (CanRefresh が true の間だけ変更時に再描画する)
        public DataTable DataSource { get { return dataSource; } set { SetValue(ref dataSource, value, true); } }
        /// <summary>
        /// A plain field: turning it on does not redraw by itself.
        /// </summary>
        public bool CanRefresh { get { return canRefresh; } set { canRefresh = value; } }
        public bool UseAutoScaling { get { return useAutoScaling; } set { SetValue(ref useAutoScaling, value, true); } }
        /// <summary>
        /// Not a layout change: moving the selected row redraws over the cached grid and points.
        /// </summary>
        public int SelectedRowNumber { get { return selectedRowNumber; } set { SetValue(ref selectedRowNumber, value, false); } }
        public bool ShowSEQNumber { get { return showSEQNumber; } set { SetValue(ref showSEQNumber, value, false); } }
        public bool ShowFollowSEQNumber { get { return showFollowSEQNumber; } set { SetValue(ref showFollowSEQNumber, value, false); } }
        // 軸設定 (列名・軸名・単位種別・位置・主目盛間隔・描画した目盛の文字列表)
        public string XColName { get { return xColName; } set { SetValue(ref xColName, value, true); } }
        public string YColName { get { return yColName; } set { SetValue(ref yColName, value, true); } }
        public string SEQColName { get { return seqColName; } set { SetValue(ref seqColName, value, true); } }
        public string XAxisName { get { return xAxisName; } set { SetValue(ref xAxisName, value, true); } }
        public string YAxisName { get { return yAxisName; } set { SetValue(ref yAxisName, value, true); } }
        public string XAxisType { get { return xAxisType; } set { SetValue(ref xAxisType, value, true); } }
        public string YAxisType { get { return yAxisType; } set { SetValue(ref yAxisType, value, true); } }
        public xPosList XAxisPosition { get { return xAxisPosition; } set { SetValue(ref xAxisPosition, value, true); } }
        public yPosList YAxisPosition { get { return yAxisPosition; } set { SetValue(ref yAxisPosition, value, true); } }
        public double XMajorTics { get { return xMajorTics; } set { SetValue(ref xMajorTics, value, true); } }
        public double YMajorTics { get { return yMajorTics; } set { SetValue(ref yMajorTics, value, true); } }
        /// <summary>
        /// Both tick tables are replaced by DrawXAxis and DrawYAxis on every cache rebuild.
        /// </summary>
        public DataTable XTicsStringTable { get { return xTicsStringTable; } set { xTicsStringTable = value; } }
        public DataTable YTicsStringTable { get { return yTicsStringTable; } set { yTicsStringTable = value; } }
        // 描画設定 (色・線種・フォント・マージン・パディング)
        public Color GraphColor { get { return graphColor; } set { SetValue(ref graphColor, value, false); } }
        public Color GridColor { get { return gridColor; } set { SetValue(ref gridColor, value, true); } }
        public DashStyle GridDashStyle { get { return gridDashStyle; } set { SetValue(ref gridDashStyle, value, true); } }
        public Color XAxisColor { get { return xAxisColor; } set { SetValue(ref xAxisColor, value, true); } }
        public Color YAxisColor { get { return yAxisColor; } set { SetValue(ref yAxisColor, value, true); } }
        public Font LabelFont { get { return labelFont; } set { SetValue(ref labelFont, value, true); } }
        public Font TicsFont { get { return ticsFont; } set { SetValue(ref ticsFont, value, true); } }
        public Font SEQFont { get { return seqFont; } set { SetValue(ref seqFont, value, false); } }
        public Font FollowSEQFont { get { return followSEQFont; } set { SetValue(ref followSEQFont, value, false); } }
        public Padding GraphMargin { get { return graphMargin; } set { SetValue(ref graphMargin, value, true); } }
        public Padding GraphPadding { get { return graphPadding; } set { SetValue(ref graphPadding, value, true); } }

        /// <summary>
        /// Stores a changed value. A change of layout drops the cache and marks the control for
        /// repainting, which rebuilds it; the immediate redraw runs only while CanRefresh is true.
        /// </summary>
        private void SetValue<T>(ref T field, T value, bool layout)
        {
            // Equals compares through object.Equals, so value types are compared by value, and
            // assigning an unchanged value does nothing.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            if (layout)
            {
                // Dropping the cache also clears points, so the next draw recomputes ranges and
                // pixel positions.
                DeleteCache();
                Invalidate();
            }
            if (canRefresh)
            {
                // Redraws the back buffer now, rebuilding the cache first if the layout just
                // changed.
                DrawGraph();
                Invalidate();
            }
        }

        #endregion//プロパティ

        #region 公開メソッド

        /// <summary>
        /// 指定行までの軌跡を描画し、選択行を移動します
        /// </summary>
        public void Play(int selectNum)
        {
            // Bypasses SetValue, so playback redraws even while CanRefresh is false.
            selectedRowNumber = selectNum;
            DrawGraph();
            Invalidate();
        }

        /// <summary>
        /// グラフを再描画し、指定のGraphicsへ転送します
        /// </summary>
        public void Refresh(Graphics g)
        {
            // The back buffer is drawn unscaled at the target's top-left corner.
            DrawGraph();
            g.DrawImageUnscaled(backBufferImage, 0, 0);
        }

        /// <summary>
        /// サイズ変更後にバックバッファと配置を作り直して再描画します
        /// </summary>
        public void ResizeEnd()
        {
            // Forces a fresh buffer; EnsureBackBuffer then drops the cache, so ranges and pixel
            // positions are recomputed for the new size.
            if (backBufferImage != null)
            {
                backBufferImage.Dispose();
                backBufferImage = null;
            }
            DrawGraph();
            Invalidate();
        }

        /// <summary>
        /// 軸・グリッドのキャッシュイメージを削除します
        /// </summary>
        public void DeleteCache()
        {
            if (cacheAxisImage != null)
            {
                cacheAxisImage.Dispose();
                cacheAxisImage = null;
            }
            // Points depend on the size and the ranges, so they are dropped with the cache;
            // DrawGraph rebuilds when either one is null.
            points = null;
        }

        #endregion//公開メソッド

        #region 描画処理

        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer follows the client size, also when no ResizeEnd came after a resize, and a
            // dropped cache (a new size or layout) is rebuilt.
            EnsureBackBuffer();
            // The cache is rebuilt only when gone; otherwise the buffer already holds the last
            // DrawGraph result and is copied as it is.
            if (cacheAxisImage == null)
            {
                DrawGraph();
            }
            e.Graphics.DrawImageUnscaled(backBufferImage, 0, 0);
            // Base runs after the copy, so Paint handlers draw on top of the graph.
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The bitmaps are released only on explicit disposal.
            if (disposing)
            {
                DeleteCache();
                if (backBufferImage != null)
                {
                    backBufferImage.Dispose();
                    backBufferImage = null;
                }
            }
            base.Dispose(disposing);
        }

        // クライアント領域と同じ大きさのバックバッファを用意する(作り直したらtrue)
        private bool EnsureBackBuffer()
        {
            // A zero-sized or minimised control still gets a 1×1 buffer, because a Bitmap cannot
            // have zero width or height.
            Size size = new Size(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            if (backBufferImage != null && backBufferImage.Size == size)
            {
                return false;
            }
            if (backBufferImage != null)
            {
                backBufferImage.Dispose();
            }
            backBufferImage = new Bitmap(size.Width, size.Height);
            // A new size invalidates the cached grid and the pixel positions, so both are dropped.
            DeleteCache();
            return true;
        }

        // バックバッファへ軸・軌跡・シーケンスナンバーを描画する
        private void DrawGraph()
        {
            // Runs first so any cache built below matches the current size.
            EnsureBackBuffer();
            if (cacheAxisImage == null || points == null)
            {
                BuildCache();
            }
            using (Graphics g = Graphics.FromImage(backBufferImage))
            {
                g.DrawImageUnscaled(cacheAxisImage, 0, 0);
                // Clamps the selected row to the data: row 120 with 50 points draws up to row 49.
                // With no rows, last is −1 and only the grid is drawn.
                int last = Math.Min(selectedRowNumber, points.Length - 1);
                if (last < 0)
                {
                    return;
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // 軌跡(値の無い行で線を切る)
                using (Pen pen = new Pen(graphColor, 1.5F))
                {
                    int start = 0;
                    // The loop runs one past last so the final run gets flushed: index last + 1
                    // acts like a NaN row.
                    for (int i = 0; i <= last + 1; i++)
                    {
                        // Valid points extend the current run; a NaN point or the end closes it.
                        if (i <= last && !float.IsNaN(points[i].X))
                        {
                            continue;
                        }
                        // DrawLines needs at least two points, so a lone valid point between gaps
                        // draws no line. With points 0–2 valid, 3 NaN, 4 valid and last 4, one
                        // line covers 0–2 and nothing is drawn for 4.
                        if (i - start > 1)
                        {
                            PointF[] run = new PointF[i - start];
                            Array.Copy(points, start, run, 0, run.Length);
                            g.DrawLines(pen, run);
                        }
                        // The next run starts after the gap.
                        start = i + 1;
                    }
                }

                using (Brush textBrush = new SolidBrush(ForeColor))
                using (Brush graphBrush = new SolidBrush(graphColor))
                {
                    // 固定シーケンスナンバー: シーケンスナンバーが変わる点
                    if (showSEQNumber && seqTexts != null)
                    {
                        for (int i = 0; i <= last; i++)
                        {
                            // A label goes at row 0 and wherever the sequence text differs from
                            // the row before, only on plottable points; seqTexts has one entry per
                            // point, so indexes up to last are in range.
                            if ((i == 0 || seqTexts[i] != seqTexts[i - 1]) && !float.IsNaN(points[i].X))
                            {
                                g.FillEllipse(textBrush, points[i].X - 1.5F, points[i].Y - 1.5F, 3, 3);
                                // The text sits to the right of the dot, one font height above it.
                                g.DrawString(seqTexts[i], seqFont, textBrush, points[i].X + 2, points[i].Y - seqFont.Height);
                            }
                        }
                    }

                    // 選択行のマーカーと追従シーケンスナンバー
                    PointF p = points[last];
                    // A selected row with no value gets neither marker nor following label.
                    if (!float.IsNaN(p.X))
                    {
                        g.FillEllipse(graphBrush, p.X - 3, p.Y - 3, 6, 6);
                        g.DrawEllipse(Pens.Black, p.X - 3, p.Y - 3, 6, 6);
                        if (showFollowSEQNumber && seqTexts != null)
                        {
                            // 固定シーケンスナンバー(右上)と重ならないよう右下に描く
                            SizeF size = g.MeasureString(seqTexts[last], followSEQFont);
                            RectangleF box = new RectangleF(p.X + 5, p.Y + 5, size.Width, size.Height);
                            // The box flips left, or up, when it would leave the buffer: a point 3
                            // px from the right edge puts it at p.X − 5 − width.
                            if (box.Right > backBufferImage.Width)
                            {
                                box.X = p.X - 5 - size.Width;
                            }
                            if (box.Bottom > backBufferImage.Height)
                            {
                                box.Y = p.Y - 5 - size.Height;
                            }
                            // The background fill keeps the label readable over the line and the
                            // grid.
                            using (Brush back = new SolidBrush(BackColor))
                            using (Pen frame = new Pen(graphColor))
                            {
                                g.FillRectangle(back, box);
                                g.DrawRectangle(frame, box.X, box.Y, box.Width, box.Height);
                            }
                            g.DrawString(seqTexts[last], followSEQFont, textBrush, box.X, box.Y);
                        }
                    }
                }
            }
        }

        // 範囲・描画位置を求め、グリッドと軸をキャッシュイメージに描画する
        private void BuildCache()
        {
            // The cache is built at the back buffer's size, so EnsureBackBuffer must have run
            // first.
            int width = backBufferImage.Width;
            int height = backBufferImage.Height;
            // The inner rectangle after margin and padding: with the defaults on a 300×200 buffer
            // it runs from (53,10) to (282,171).
            plotArea = Rectangle.FromLTRB(graphMargin.Left + graphPadding.Left, graphMargin.Top + graphPadding.Top,
                                          width - graphMargin.Right - graphPadding.Right,
                                          height - graphMargin.Bottom - graphPadding.Bottom);
            // Clamped to at least 1 px so very small controls still map values.
            plotArea.Width = Math.Max(1, plotArea.Width);
            plotArea.Height = Math.Max(1, plotArea.Height);

            // Both arrays have one entry per row, so index i in xs, ys and points is the same row.
            double[] xs = ReadColumn(xColName);
            double[] ys = ReadColumn(yColName);
            CalcRange(xs, xMajorTics, out xMin, out xMax, out xStep);
            CalcRange(ys, yMajorTics, out yMin, out yMax, out yStep);

            points = new PointF[xs.Length];
            for (int i = 0; i < xs.Length; i++)
            {
                // A row missing either value becomes a NaN point, which breaks the line there.
                points[i] = (double.IsNaN(xs[i]) || double.IsNaN(ys[i])) ? new PointF(float.NaN, float.NaN)
                                                                         : new PointF(ToPixelX(xs[i]), ToPixelY(ys[i]));
            }
            seqTexts = null;
            // Labels need rows and an existing sequence column; otherwise seqTexts stays null and
            // no sequence numbers are drawn.
            if (xs.Length > 0 && seqColName != null && dataSource.Columns.Contains(seqColName))
            {
                seqTexts = new string[xs.Length];
                for (int i = 0; i < xs.Length; i++)
                {
                    // DrawGraph compares these texts as strings to find where the sequence number
                    // changes.
                    seqTexts[i] = Convert.ToString(dataSource.Rows[i][seqColName]);
                }
            }

            if (cacheAxisImage != null)
            {
                cacheAxisImage.Dispose();
            }
            // A new bitmap on every rebuild; the old one is released just above.
            cacheAxisImage = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(cacheAxisImage))
            using (Pen gridPen = new Pen(gridColor))
            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                // Cleared to BackColor so the cache is a full opaque background that each
                // DrawGraph starts from.
                g.Clear(BackColor);
                gridPen.DashStyle = gridDashStyle;
                DrawXAxis(g, gridPen, textBrush);
                DrawYAxis(g, gridPen, textBrush);
            }
        }

        // X方向のグリッド・軸・目盛・軸名
        private void DrawXAxis(Graphics g, Pen gridPen, Brush textBrush)
        {
            bool bottom = (xAxisPosition == xPosList.Bottom);
            int axisY = bottom ? plotArea.Bottom : plotArea.Top;
            DataTable tics = CreateTicsTable("XTics");
            using (Pen axisPen = new Pen(xAxisColor))
            {
                // Range ends are step multiples, so rounding the quotient gives the interval
                // count: 0 to 25 with step 5 gives 5 intervals and 6 ticks.
                int count = (int)Math.Round((xMax - xMin) / xStep);
                for (int i = 0; i <= count; i++)
                {
                    double value = xMin + i * xStep;
                    float x = ToPixelX(value);
                    string text = FormatTic(value, xStep);
                    SizeF size = g.MeasureString(text, ticsFont);
                    g.DrawLine(gridPen, x, plotArea.Top, x, plotArea.Bottom);
                    // Ticks point outwards: down from a bottom axis, up from a top one.
                    g.DrawLine(axisPen, x, axisY, x, axisY + (bottom ? TIC_LENGTH : -TIC_LENGTH));
                    g.DrawString(text, ticsFont, textBrush, x - size.Width / 2,
                                 bottom ? axisY + TIC_LENGTH : axisY - TIC_LENGTH - size.Height);
                    // Each drawn tick is recorded with its text and exposed through
                    // XTicsStringTable.
                    tics.Rows.Add(value, text);
                }
                g.DrawLine(axisPen, plotArea.Left, axisY, plotArea.Right, axisY);
            }
            xTicsStringTable = tics;

            // 軸名はパディングの外側(マージン部)に描く
            string caption = Caption(xAxisName, xAxisType);
            SizeF capSize = g.MeasureString(caption, labelFont);
            // The caption goes at the bottom padding edge below the tick labels, or above the plot
            // but no higher than the control's top edge.
            float capY = bottom ? plotArea.Bottom + graphPadding.Bottom
                                : Math.Max(0, plotArea.Top - graphPadding.Top - capSize.Height);
            g.DrawString(caption, labelFont, textBrush, plotArea.Left + (plotArea.Width - capSize.Width) / 2, capY);
        }

        // Y方向のグリッド・軸・目盛・軸名
        private void DrawYAxis(Graphics g, Pen gridPen, Brush textBrush)
        {
            bool left = (yAxisPosition == yPosList.Left);
            int axisX = left ? plotArea.Left : plotArea.Right;
            DataTable tics = CreateTicsTable("YTics");
            using (Pen axisPen = new Pen(yAxisColor))
            {
                int count = (int)Math.Round((yMax - yMin) / yStep);
                for (int i = 0; i <= count; i++)
                {
                    double value = yMin + i * yStep;
                    float y = ToPixelY(value);
                    string text = FormatTic(value, yStep);
                    SizeF size = g.MeasureString(text, ticsFont);
                    g.DrawLine(gridPen, plotArea.Left, y, plotArea.Right, y);
                    // Ticks point outwards: to the left of a left axis, to the right of a right
                    // one.
                    g.DrawLine(axisPen, axisX, y, axisX + (left ? -TIC_LENGTH : TIC_LENGTH), y);
                    g.DrawString(text, ticsFont, textBrush,
                                 left ? axisX - TIC_LENGTH - size.Width : axisX + TIC_LENGTH, y - size.Height / 2);
                    tics.Rows.Add(value, text);
                }
                g.DrawLine(axisPen, axisX, plotArea.Top, axisX, plotArea.Bottom);
            }
            yTicsStringTable = tics;

            // 軸名は縦書き(下から上)で外側に描く
            string caption = Caption(yAxisName, yAxisType);
            SizeF capSize = g.MeasureString(caption, labelFont);
            // Once rotated, the text's height becomes its horizontal extent, so capSize.Height is
            // what must fit left of the padding.
            float capX = left ? Math.Max(0, plotArea.Left - graphPadding.Left - capSize.Height)
                              : plotArea.Right + graphPadding.Right;
            // State is saved so the rotation does not leak into later drawing on this Graphics.
            GraphicsState state = g.Save();
            g.TranslateTransform(capX, plotArea.Top + plotArea.Height / 2F);
            // After moving the origin to the caption's centre line, a −90° turn makes the text
            // read bottom to top, and −capSize.Width/2 centres it along the plot height.
            g.RotateTransform(-90);
            g.DrawString(caption, labelFont, textBrush, -capSize.Width / 2, 0);
            g.Restore(state);
        }

        #endregion//描画処理

        #region 計算処理

        // 列の値を行順に取り出す(列が無い、またはdoubleでないセルはNaN)
        private double[] ReadColumn(string colName)
        {
            // No table gives an empty array; the column check is done once, not for each row.
            int count = (dataSource == null) ? 0 : dataSource.Rows.Count;
            bool exists = count > 0 && colName != null && dataSource.Columns.Contains(colName);
            double[] values = new double[count];
            for (int i = 0; i < count; i++)
            {
                object cell = exists ? dataSource.Rows[i][colName] : null;
                // Only cells holding a double count; int, float or DBNull cells all become NaN.
                values[i] = (cell is double) ? (double)cell : double.NaN;
            }
            return values;
        }

        /// <summary>
        /// Range and tick step of one axis. With auto scaling the range fits the data and the step
        /// is a 1-2-5 value; without it the step is the major tics value and the range includes 0.
        /// </summary>
        private void CalcRange(double[] values, double majorTics, out double min, out double max, out double step)
        {
            // Start inverted so any real value replaces both; if none does, min stays above max
            // and found is false.
            min = double.MaxValue;
            max = double.MinValue;
            foreach (double value in values)
            {
                if (!double.IsNaN(value))
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }
            bool found = (min <= max);
            if (!found)
            {
                min = max = 0;
            }
            if (!useAutoScaling)
            {
                // Fixed scaling always includes zero: data from 20 to 80 gives a range of 0 to 80.
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            // Auto scaling, or a major tic value that is not positive, uses NiceStep.
            step = (useAutoScaling || majorTics <= 0) ? NiceStep(min, max) : majorTics;
            // Guards against a major tic value too small for the data: step 1 over 0 to 1000 would
            // give 1000 ticks, so a 1-2-5 step replaces it.
            if ((max - min) / step > MAX_TICS)
            {
                step = NiceStep(min, max);
            }
            // Rounds outward to step multiples. The 1e-9 slack keeps a value already on a
            // multiple, but with a rounding error, from widening the range by a whole step. For
            // example, 3 to 47 with step 10 becomes 0 to 50.
            min = Math.Floor(min / step + 1e-9) * step;
            max = Math.Ceiling(max / step - 1e-9) * step;
            if (!found)
            {
                // With no data, NiceStep(0, 0) gives step 0.2, so the axis runs from 0 to 1.
                max = min + AUTO_TICS * step;
            }
            else if (max <= min)
            {
                // Under auto scaling, all values at 40 give step 10 and a range of 40 to 50.
                max = min + step;
            }
        }

        // 範囲を約AUTO_TICS等分する1,2,5系列の目盛間隔
        private static double NiceStep(double min, double max)
        {
            double range = max - min;
            if (range <= 0)
            {
                // An empty range is sized from the value itself, at least 1.
                range = Math.Max(Math.Abs(max), 1);
            }
            double raw = range / AUTO_TICS;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / magnitude;
            // Example: a range of 37 gives raw 7.4, magnitude 1 and n 7.4, so the step is 10; a
            // range of 13 gives raw 2.6 and step 2.
            return (n < 1.5 ? 1 : n < 3 ? 2 : n < 7 ? 5 : 10) * magnitude;
        }

        private static string FormatTic(double value, double step)
        {
            // Near-zero sums of min + i × step print as 0 instead of a tiny exponent value.
            if (Math.Abs(value) < step * 1e-9)
            {
                value = 0;
            }
            // Up to six decimals, and exponent form from a million upward: 2500000 shows as
            // 2.5E+6.
            return value.ToString(Math.Abs(value) >= 1e6 ? "0.##E+0" : "0.######");
        }

        // 軸名(単位種別があれば [ ] で付ける)
        private static string Caption(string name, string type)
        {
            name = name ?? "";
            // No brackets when the type is empty, "NaN", "param" or equal to the name; otherwise
            // name X with type mm gives "X [mm]".
            if (string.IsNullOrEmpty(type) || type == UNDEFINED_VALUE || type == "param" || type == name)
            {
                return name;
            }
            return name + " [" + type + "]";
        }

        private static DataTable CreateTicsTable(string name)
        {
            DataTable table = new DataTable(name);
            table.Columns.Add("Value", typeof(double));
            table.Columns.Add("Text", typeof(string));
            return table;
        }

        private float ToPixelX(double x)
        {
            // Linear map of xMin..xMax onto the plot area from left to right.
            return (float)(plotArea.Left + (x - xMin) / (xMax - xMin) * plotArea.Width);
        }

        private float ToPixelY(double y)
        {
            // Inverted for Y: yMin maps to the bottom edge and yMax to the top.
            return (float)(plotArea.Bottom - (y - yMin) / (yMax - yMin) * plotArea.Height);
        }

        #endregion//計算処理
    }
}
