// Stand-in for the graph control's drawing engine (namespace Agilent.SA.Graph.DrawEngine), a
// renderer that cannot be had here. It keeps what it is given and paints it plainly: the data set
// as a polyline in DrawColor against the scale, the map's counts as cells of UserColors between
// SumScaleMin and SumScaleMax. No axes text, legend or marker drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine
{
    public enum XAxisType
    {
        Auto,
        Fixed,
        XAXISTYPE_Linear
    }

    public enum YAxisType
    {
        Auto,
        Fixed,
        YAXISTYPE_Linear
    }

    public enum YCoordType
    {
        Real,
        DBM,
        Volts
    }

    public enum MapType
    {
        WaterFall3D
    }

    public enum MapColorType
    {
        User
    }

    /// <summary>
    /// The marker editor's sixteen shapes, in its list's order.
    /// </summary>
    public enum MkrShapeType
    {
        Auto,
        None,
        Diamond,
        Box,
        Cross,
        Plus,
        UpTriangle,
        DownTriangle,
        RightTriangle,
        LeftTriangle,
        UpHome,
        DownHome,
        Splat,
        NormalFill,
        Normal,
        Fixed
    }

    public struct RectangleDouble
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        public RectangleDouble(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>
    /// Axis ranges; a Fixed (or Linear) style keeps the range given, Auto takes the extent of
    /// each data set.
    /// </summary>
    public class DrawScale
    {
        private DrawEngineCtl m_Owner;
        private double m_XDataMin, m_XDataMax = 1, m_YMin, m_YMax = 1;
        private XAxisType m_XStyle;
        private YAxisType m_YStyle;
        private YCoordType m_YCoordinate;

        internal DrawScale(DrawEngineCtl owner)
        {
            m_Owner = owner;
        }

        public double XDataMin { get { return m_XDataMin; } set { m_XDataMin = value; m_Owner.Changed(); } }
        public double XDataMax { get { return m_XDataMax; } set { m_XDataMax = value; m_Owner.Changed(); } }
        public XAxisType XStyle { get { return m_XStyle; } set { m_XStyle = value; m_Owner.Changed(); } }
        public double YMin { get { return m_YMin; } set { m_YMin = value; m_Owner.Changed(); } }
        public double YMax { get { return m_YMax; } set { m_YMax = value; m_Owner.Changed(); } }
        public YAxisType YStyle { get { return m_YStyle; } set { m_YStyle = value; m_Owner.Changed(); } }
        public YCoordType YCoordinate { get { return m_YCoordinate; } set { m_YCoordinate = value; m_Owner.Changed(); } }

        /// <summary>
        /// An Auto axis takes the extent of the data just set.
        /// </summary>
        internal void Fit(double[] x, double[] y)
        {
            if (m_XStyle == XAxisType.Auto)
            {
                Extent(x, ref m_XDataMin, ref m_XDataMax);
            }
            if (m_YStyle == YAxisType.Auto)
            {
                Extent(y, ref m_YMin, ref m_YMax);
            }
        }

        private static void Extent(double[] values, ref double min, ref double max)
        {
            double low = double.MaxValue;
            double high = double.MinValue;
            foreach (double value in values)
            {
                if (!double.IsNaN(value) && !double.IsInfinity(value))
                {
                    low = Math.Min(low, value);
                    high = Math.Max(high, value);
                }
            }
            if (low <= high)
            {
                min = low;
                max = high;
            }
        }
    }

    /// <summary>
    /// The data the graph holds: Count traces, of which the first carries the points given.
    /// </summary>
    public class DrawData
    {
        private DrawEngineCtl m_Owner;
        private double[] m_X;
        private double[] m_Y = new double[0];

        internal DrawData(DrawEngineCtl owner)
        {
            m_Owner = owner;
            Count = 1;
            XDelta = 1;
        }

        public int Count { get; set; }
        public double XFirst { get; set; }
        public double XDelta { get; set; }
        /// <summary>
        /// Repaint as soon as data is set rather than on the next refresh.
        /// </summary>
        public bool IsDrawOnDataSet { get; set; }

        /// <summary>
        /// The x values given, or else XFirst + i * XDelta as they stand now.
        /// </summary>
        public double[] XData
        {
            get
            {
                if (m_X != null)
                {
                    return m_X;
                }
                double[] x = new double[m_Y.Length];
                for (int i = 0; i < x.Length; i++)
                {
                    x[i] = XFirst + i * XDelta;
                }
                return x;
            }
        }

        public double[] YData
        {
            get { return m_Y; }
        }

        /// <summary>
        /// Keeps count y values from offset on. The stand-in draws real values only, so the
        /// complex and append flags, false for every caller, are not acted on.
        /// </summary>
        public void DataSet(double[] data, bool isComplex, bool isAppend, int count, int offset = 0)
        {
            Keep(null, data, offset, count);
        }

        /// <summary>
        /// Keeps count (x, y) points from offset on; the z values of a 3-D set are not drawn.
        /// </summary>
        public void DataXYSet(double[] x, double[] y, double[] z, int count, int offset)
        {
            double[] keptX = new double[count];
            Array.Copy(x, offset, keptX, 0, count);
            Keep(keptX, y, offset, count);
        }

        private void Keep(double[] x, double[] y, int offset, int count)
        {
            m_Y = new double[count];
            Array.Copy(y, offset, m_Y, 0, count);
            m_X = x;
            m_Owner.CScale.Fit(XData, m_Y);
            m_Owner.Changed();
            if (IsDrawOnDataSet)
            {
                m_Owner.Invalidate();
            }
        }
    }

    /// <summary>
    /// A count map drawn over the scale: SumCountSize columns by rows, row 0 at the bottom.
    /// </summary>
    public class Map
    {
        private DrawEngineCtl m_Owner;
        private int[] m_Counts;

        internal Map(DrawEngineCtl owner)
        {
            m_Owner = owner;
        }

        public MapType Appearance { get; set; }
        public MapColorType ColorType { get; set; }
        public int ColorCount { get; set; }
        public Color[] UserColors { get; set; }
        public bool IsSumContinuous { get; set; }
        public int SumDataBytes { get; set; }
        public int Enhance { get; set; }
        public bool IsSumScaleAuto { get; set; }
        public int SumCount { get; set; }
        public Size SumCountSize { get; set; }
        public double SumScaleMin { get; set; }
        public double SumScaleMax { get; set; }
        public RectangleDouble SumCountScale { get; set; }
        /// <summary>
        /// Whether the map may start a new scan of counts; the plain map keeps the last counts
        /// either way.
        /// </summary>
        public bool AllowNewScan { get; set; }

        public int[] SumCounts
        {
            get { return m_Counts; }
        }

        public void SumCountsSet(int[] counts, int offset, int count)
        {
            m_Counts = new int[count];
            Array.Copy(counts, offset, m_Counts, 0, count);
            m_Owner.Changed();
        }

        /// <summary>
        /// Each cell's count from SumScaleMin to SumScaleMax picks one of the first ColorCount
        /// user colours; cells below SumScaleMin stay empty.
        /// </summary>
        internal Bitmap Render()
        {
            int columns = SumCountSize.Width;
            int rows = SumCountSize.Height;
            if (m_Counts == null || UserColors == null || columns <= 0 || rows <= 0 || columns * rows > m_Counts.Length)
            {
                return null;
            }
            int colors = Math.Min(ColorCount, UserColors.Length);
            int[] pixels = new int[columns * rows];
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    int count = m_Counts[row * columns + column];
                    if (count < SumScaleMin || colors == 0)
                    {
                        continue;
                    }
                    double level = (SumScaleMax > SumScaleMin) ? (count - SumScaleMin) / (SumScaleMax - SumScaleMin) : 1;
                    int index = (int)Math.Min(colors - 1, level * (colors - 1));
                    pixels[(rows - 1 - row) * columns + column] = UserColors[index].ToArgb();
                }
            }
            Bitmap bitmap = new Bitmap(columns, rows, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, columns, rows), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int row = 0; row < rows; row++)
            {
                Marshal.Copy(pixels, row * columns, IntPtr.Add(data.Scan0, row * data.Stride), columns);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }

    public class DrawMarker
    {
        public bool Visible { get; set; }
        public int Trace { get; set; }
        public MkrShapeType Shape { get; set; }
    }

    public class DrawMarkers
    {
        private List<DrawMarker> m_Markers = new List<DrawMarker>();

        /// <summary>
        /// Setting the count adds new markers or drops the last ones.
        /// </summary>
        public int Count
        {
            get { return m_Markers.Count; }
            set
            {
                while (m_Markers.Count < value)
                {
                    m_Markers.Add(new DrawMarker());
                }
                if (m_Markers.Count > value)
                {
                    m_Markers.RemoveRange(value, m_Markers.Count - value);
                }
            }
        }

        public DrawMarker this[int index]
        {
            get { return m_Markers[index]; }
        }
    }

    public class DrawEngineCtl : Control
    {
        private DrawScale m_Scale;
        private DrawData m_Data;
        private Map m_Map;
        private DrawMarkers m_Markers = new DrawMarkers();
        private bool m_IsChanged;

        public DrawEngineCtl()
        {
            m_Scale = new DrawScale(this);
            m_Data = new DrawData(this);
            m_Map = new Map(this);
            DrawColor = Color.Yellow;
            BackColor = Color.Black;
            IsRefreshOnChanged = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public DrawScale CScale { get { return m_Scale; } }
        public DrawData CData { get { return m_Data; } }
        public Map CMap { get { return m_Map; } }
        public DrawMarkers CMarkers { get { return m_Markers; } }
        public Color DrawColor { get; set; }

        /// <summary>
        /// Repaint on every change of scale, data or map; when off, changes wait for
        /// RefreshIfChanged.
        /// </summary>
        public bool IsRefreshOnChanged { get; set; }

        public bool IsChanged
        {
            get { return m_IsChanged; }
            set { m_IsChanged = value; }
        }

        internal void Changed()
        {
            m_IsChanged = true;
            if (IsRefreshOnChanged)
            {
                Invalidate();
            }
        }

        public void RefreshIfChanged()
        {
            if (m_IsChanged)
            {
                m_IsChanged = false;
                Invalidate();
            }
        }

        /// <summary>
        /// The graph below, set through CtlBelow, whose picture this one draws under its own.
        /// </summary>
        internal DrawEngineCtl Below { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Below != null)
            {
                Below.PaintContent(e.Graphics, ClientSize);
            }
            PaintContent(e.Graphics, ClientSize);
        }

        private void PaintContent(Graphics graphics, Size size)
        {
            Bitmap map = m_Map.Render();
            if (map != null)
            {
                graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                graphics.DrawImage(map, new Rectangle(Point.Empty, size));
                map.Dispose();
            }
            double[] x = m_Data.XData;
            double[] y = m_Data.YData;
            double xMin = m_Scale.XDataMin, xMax = m_Scale.XDataMax, yMin = m_Scale.YMin, yMax = m_Scale.YMax;
            if (x.Length < 2 || xMax == xMin || yMax == yMin)
            {
                return;
            }
            PointF[] points = new PointF[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i] = new PointF(Pixel((x[i] - xMin) / (xMax - xMin) * size.Width),
                    Pixel((yMax - y[i]) / (yMax - yMin) * size.Height));
            }
            using (Pen pen = new Pen(DrawColor))
            {
                graphics.DrawLines(pen, points);
            }
        }

        /// <summary>
        /// Points far off the control, or not numbers, are pinned to its neighbourhood so the
        /// polyline stays drawable.
        /// </summary>
        private static float Pixel(double position)
        {
            return double.IsNaN(position) ? 0 : (float)Math.Max(-1e5, Math.Min(1e5, position));
        }
    }
}
