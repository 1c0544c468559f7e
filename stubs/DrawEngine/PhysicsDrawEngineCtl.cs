// Stand-in for the graph control (namespace Agilent.SA.Graph.DrawEngine): a UserControl wrapping
// one DrawEngineCtl as DrawEngine. It holds every property its designer code sets; the Scl*,
// DataCount and MkrsCount properties are views of CScale, CData.Count and CMarkers.Count, and
// DrawColor and GridBackColor are the engine's pen and background. The other settings (axes
// text, legend, symbols, markers' look) are kept but not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine
{
    public class PhysicsDrawEngineCtl : UserControl
    {
        public enum PhysicsNumberType { Metric }
        public enum PhysicsBorderType { FixedSingle }
        public enum PhysicsBarDrawType { Lines }
        public enum PhysicsGraphDrawType { Auto }
        public enum PhysicsDrawLimitType { LimitPerimeter }
        public enum PhysicsPointDrawType { Line }
        public enum PhysicsShapeDrawType { Auto }
        public enum PhysicsStateType { None }
        public enum PhysicsSymbolDrawType { None }
        public enum PhysicsGridDrawType { Dot }
        public enum LegendDisplayType { Auto }
        public enum PhysicsMkrShapeType { Auto }
        public enum PhysicsXCoordType { Linear }
        /// <summary>
        /// Same values as XAxisType, which the view converts to.
        /// </summary>
        public enum PhysicsXAxisType { Auto, Fixed }
        public enum PhysicsYCoordType { Real }
        public enum PhysicsYAxisType { Auto, Fixed }

        private DrawEngineCtl m_DrawEngine;

        public PhysicsDrawEngineCtl()
        {
            m_DrawEngine = new DrawEngineCtl();
            m_DrawEngine.Dock = DockStyle.Fill;
            Controls.Add(m_DrawEngine);
        }

        public DrawEngineCtl DrawEngine { get { return m_DrawEngine; } }
        public DrawScale CScale { get { return m_DrawEngine.CScale; } }
        public DrawData CData { get { return m_DrawEngine.CData; } }
        public Map CMap { get { return m_DrawEngine.CMap; } }
        public DrawMarkers CMarkers { get { return m_DrawEngine.CMarkers; } }

        public Color DrawColor { get { return m_DrawEngine.DrawColor; } set { m_DrawEngine.DrawColor = value; } }
        public Color GridBackColor { get { return m_DrawEngine.BackColor; } set { m_DrawEngine.BackColor = value; } }
        public bool IsRefreshOnChanged { get { return m_DrawEngine.IsRefreshOnChanged; } set { m_DrawEngine.IsRefreshOnChanged = value; } }
        public bool IsChanged { get { return m_DrawEngine.IsChanged; } set { m_DrawEngine.IsChanged = value; } }
        public int DataCount { get { return CData.Count; } set { CData.Count = value; } }
        public int MkrsCount { get { return CMarkers.Count; } set { CMarkers.Count = value; } }

        public double SclXDataMin { get { return CScale.XDataMin; } set { CScale.XDataMin = value; } }
        public double SclXDataMax { get { return CScale.XDataMax; } set { CScale.XDataMax = value; } }
        public PhysicsXAxisType SclXStyle { get { return (PhysicsXAxisType)CScale.XStyle; } set { CScale.XStyle = (XAxisType)value; } }
        public double SclYMin { get { return CScale.YMin; } set { CScale.YMin = value; } }
        public double SclYMax { get { return CScale.YMax; } set { CScale.YMax = value; } }
        public PhysicsYAxisType SclYStyle { get { return (PhysicsYAxisType)CScale.YStyle; } set { CScale.YStyle = (YAxisType)value; } }
        public PhysicsYCoordType SclYCoordinate { get { return (PhysicsYCoordType)CScale.YCoordinate; } set { CScale.YCoordinate = (YCoordType)value; } }
        public PhysicsXCoordType SclXCoordinate { get; set; }

        /// <summary>
        /// The graph below this one: its picture is drawn under this one's, on this one's area.
        /// </summary>
        public DrawEngineCtl CtlBelow { get { return m_DrawEngine.Below; } set { m_DrawEngine.Below = value; } }
        public PhysicsDrawEngineCtl TraceAbove { get; set; }
        public new PhysicsBorderType BorderStyle { get; set; }

        public bool AnnIsLinesTopAuto { get; set; }
        public Color AnnXColor { get; set; }
        public PhysicsNumberType AnnXNumberType { get; set; }
        public string AnnXTitle { get; set; }
        public bool AnnXVisible { get; set; }
        public bool AnnXYIsForeColor { get; set; }
        public Color AnnYColor { get; set; }
        public PhysicsNumberType AnnYNumberType { get; set; }
        public string AnnYTitle { get; set; }
        public bool AnnYVisible { get; set; }
        public string[] DataAsStrings { get; set; }
        public double[] DataScan { get; set; }
        public string DataXUnit { get; set; }
        public string DataYUnit { get; set; }
        public int DebugMask { get; set; }
        public string DebugName { get; set; }
        public Color DrawAltColor { get; set; }
        public PhysicsBarDrawType DrawBarType { get; set; }
        public PhysicsGraphDrawType DrawGraphType { get; set; }
        public PhysicsDrawLimitType DrawLimit { get; set; }
        public float DrawLineWidth { get; set; }
        public PhysicsPointDrawType DrawPointType { get; set; }
        public int DrawShapeSize { get; set; }
        public PhysicsShapeDrawType DrawShapeType { get; set; }
        public Color DrawSymColor { get; set; }
        public PhysicsStateType DrawSymPilotShape { get; set; }
        public float DrawSymPilotSize { get; set; }
        public PhysicsStateType DrawSymStateShape { get; set; }
        public float DrawSymStateSize { get; set; }
        public PhysicsSymbolDrawType DrawSymType { get; set; }
        public Color GridBorderColor { get; set; }
        public float GridBorderLineWidth { get; set; }
        public PhysicsBorderType GridBorderStyle { get; set; }
        public Color GridColor { get; set; }
        public float GridLineWidth { get; set; }
        public string[] GridText { get; set; }
        public bool GridVisible { get; set; }
        public PhysicsGridDrawType GridXLineType { get; set; }
        public double GridXMaxDecades { get; set; }
        public int GridXTicks { get; set; }
        public PhysicsGridDrawType GridYLineType { get; set; }
        public int GridYTicks { get; set; }
        public bool IsKeyTranslateEnable { get; set; }
        public LegendDisplayType LegendDisplayMode { get; set; }
        public Color MkrColor { get; set; }
        public bool MkrIsOnDataPoint { get; set; }
        public PhysicsMkrShapeType MkrShape { get; set; }
        public bool MkrVisible { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsCustom { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
    }
}
