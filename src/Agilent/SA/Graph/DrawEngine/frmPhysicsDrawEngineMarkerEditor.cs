#region

using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SAPhysics;
using Agilent.Physics;
using Agilent.SA.Graph.DrawEngine;

#endregion

namespace Agilent.SA.Graph.DrawEngine
{
    /// <summary>
    /// Form for modifying the Settings / all Markers in the <see cref="PhysicsDrawEngineCtl"/>
    /// </summary>
    public partial class frmPhysicsDrawEngineMarkerEditor : Form
    {
        private PhysicsDrawEngineCtl m_DrawEngine = null;
        /// <summary>
        /// Working copy of the marker settings; the draw engine is only written back when the form
        /// closes.
        /// </summary>
        private List<MarkerInfo> m_MarkerList = null;
        /// <summary>
        /// Wraps m_MarkerList without copying it, so grid edits land directly in m_MarkerList.
        /// </summary>
        private BindingList<MarkerInfo> m_Binding = null;

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="drawEngineIn">The Drawe Engine to be edited</param>
        public frmPhysicsDrawEngineMarkerEditor(PhysicsDrawEngineCtl drawEngineIn)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            m_DrawEngine = drawEngineIn;
            // The shape column holds enum values rather than the designer's strings, so bound
            // MkrShapeType values match the combo box items.
            ShapeColumn.ValueType = typeof(MkrShapeType);
            ShapeColumn.DataSource = Enum.GetValues(typeof(MkrShapeType));

           
        }

        private void frmPhysicsDrawEngineMarkerEditor_Load(object sender, EventArgs e)
        {
            //create all of our information about the markers
            m_MarkerList = new List<MarkerInfo>();
            // One row per existing marker, in the same order, so row i is written back to marker i
            // on close.
            for (int i = 0; i < m_DrawEngine.CMarkers.Count; i++)
            {
                MarkerInfo markerInfo = new MarkerInfo();
                markerInfo.Enabled = m_DrawEngine.CMarkers[i].Visible;
                markerInfo.Trace = m_DrawEngine.CMarkers[i].Trace;
                markerInfo.Shape = m_DrawEngine.CMarkers[i].Shape;
                m_MarkerList.Add(markerInfo);
            }
            //now we setup our datagridview so that the enabled can 
            //be a checkbox, the trace a text box, and marker shape is 
            //a dropdown box
            m_Binding = new BindingList<MarkerInfo>(m_MarkerList);
            MarkerDataGrid.DataSource = m_Binding;

        }

        /// <summary>
        /// Changes are applied on every close; there is no cancel path, so closing always commits
        /// the grid contents.
        /// </summary>
        private void frmPhysicsDrawEngineMarkerEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
                
            //before we close out we need to update the Draw Engine
            m_DrawEngine.CMarkers.Count = m_MarkerList.Count;
            for (int i = 0; i < m_MarkerList.Count; i++)
            {
                // A trace index outside 0 to CData.Count - 1 is not copied; that marker is hidden
                // and keeps its previous trace and shape.
                if (m_MarkerList[i].Trace >= 0 && m_MarkerList[i].Trace < m_DrawEngine.CData.Count)
                {
                    m_DrawEngine.CMarkers[i].Visible = m_MarkerList[i].Enabled;
                    m_DrawEngine.CMarkers[i].Trace = m_MarkerList[i].Trace;
                    m_DrawEngine.CMarkers[i].Shape = m_MarkerList[i].Shape;
                }
                else
                {
                    m_DrawEngine.CMarkers[i].Visible = false;
                }

            }
        }

        /// <summary>
        /// Class that holds all the information about a specific marker.
        /// </summary>
        public class MarkerInfo
        {
            /// <summary>
            /// Whether or not the marker is enabled
            /// </summary>
            public bool Enabled { set; get; }
            /// <summary>
            /// The trace for which the marker is shown
            /// </summary>
            public int Trace { set; get; }
            /// <summary>
            /// The shape of the Marker
            /// </summary>
            public MkrShapeType Shape { set; get; }
        }
    }
}
