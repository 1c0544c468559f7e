/*
 * Drives the graph axis dialog and the marker editor through their named child controls and checks
 * what they write into a graph control's scale and markers. The axis tests show that typing into
 * the max, centre and span boxes updates the scale at once. They also show that a minimum above
 * the maximum is not applied, and that Reset restores the range the dialog opened with. The marker
 * test shows that, once the editor closes, a marker set to a trace number equal to DataCount is
 * hidden and keeps its old trace and shape.
 */
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Xunit;

namespace PhysicsTestControls.Tests
{
    public class GraphDialogTests
    {
        [Fact]
        public void AxisDialogSetsTheRangeHoldsBackAnInvertedOneAndResets()
        {
            PhysicsDrawEngineCtl graph = new PhysicsDrawEngineCtl();
            graph.CScale.XDataMin = 0;
            graph.CScale.XDataMax = 100;
            using (frmPhysicsDrawEngineAxis dialog = new frmPhysicsDrawEngineAxis(graph.DrawEngine, frmPhysicsDrawEngineAxis.AxisType.xAxis))
            {
                dialog.Show();
                TextBox max = Ui.Field<TextBox>(dialog, "MaxValueTextBox");
                TextBox min = Ui.Field<TextBox>(dialog, "MinValueTextBox");
                TextBox center = Ui.Field<TextBox>(dialog, "CenterValueTextBox");
                // The dialog opens showing the current maximum in its own number format.
                Assert.Equal("100.00e0", max.Text);

                // Typing 200 sets XDataMax at once and keeps the axis linear. A centre of 300 then
                // keeps the span of 200 and moves the range to 200 to 400.
                max.Text = "200";
                Assert.Equal(200, graph.CScale.XDataMax);
                Assert.Equal(XAxisType.XAXISTYPE_Linear, graph.CScale.XStyle);
                center.Text = "300";
                Assert.Equal(200, graph.CScale.XDataMin);
                Assert.Equal(400, graph.CScale.XDataMax);

                // A minimum of 500 would exceed the maximum of 400, so XDataMin stays at 200.
                min.Text = "500";
                Assert.Equal(200, graph.CScale.XDataMin);

                // Reset returns to the 0 to 100 range the dialog opened with, not to the last
                // typed values.
                Ui.Field<Button>(dialog, "ResetButton").PerformClick();
                Assert.Equal(0, graph.CScale.XDataMin);
                Assert.Equal(100, graph.CScale.XDataMax);

                // The centre and span boxes show 6172.5 and 12345 rounded; the typed range stays.
                max.Text = "12345";
                Assert.Equal(0, graph.CScale.XDataMin);
                Assert.Equal(12345, graph.CScale.XDataMax);
            }
        }

        [Fact]
        public void AxisDialogOnTheYAxisWritesYRange()
        {
            PhysicsDrawEngineCtl graph = new PhysicsDrawEngineCtl();
            graph.CScale.YMin = -100;
            graph.CScale.YMax = 0;
            using (frmPhysicsDrawEngineAxis dialog = new frmPhysicsDrawEngineAxis(graph.DrawEngine, frmPhysicsDrawEngineAxis.AxisType.yAxis))
            {
                dialog.Show();
                // On the y axis a span of 20 keeps the centre of -100 to 0, which is -50, giving
                // -60 to -40. The x range is left alone.
                Ui.Field<TextBox>(dialog, "SpanValueTextBox").Text = "20";
                Assert.Equal(-60, graph.CScale.YMin);
                Assert.Equal(-40, graph.CScale.YMax);
                Assert.Equal(0, graph.CScale.XDataMin);
            }
        }

        [Fact]
        public void MarkerEditorWritesRowsBackAndHidesAMarkerOffTheTraces()
        {
            PhysicsDrawEngineCtl graph = new PhysicsDrawEngineCtl();
            graph.DataCount = 2;
            graph.MkrsCount = 2;
            graph.CMarkers[0].Visible = true;
            graph.CMarkers[1].Visible = true;
            graph.CMarkers[1].Shape = MkrShapeType.Plus;
            frmPhysicsDrawEngineMarkerEditor editor = new frmPhysicsDrawEngineMarkerEditor(graph);
            editor.Show();
            DataGridView grid = Ui.Field<DataGridView>(editor, "MarkerDataGrid");
            // The row count leaves out the grid's new-row placeholder when AllowUserToAddRows is
            // on.
            Assert.Equal(2, grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0));

            grid.Rows[0].Cells["TraceColumn"].Value = 1;
            grid.Rows[0].Cells["ShapeColumn"].Value = MkrShapeType.Diamond;
            grid.Rows[1].Cells["TraceColumn"].Value = 2;
            grid.Rows[1].Cells["ShapeColumn"].Value = MkrShapeType.Splat;
            editor.Close();

            // Trace 1 is inside the two traces, so marker 0 stays visible with the edited trace
            // and shape. Trace 2 is not, so marker 1 is hidden and keeps trace 0 and Plus.
            Assert.True(graph.CMarkers[0].Visible);
            Assert.Equal(1, graph.CMarkers[0].Trace);
            Assert.Equal(MkrShapeType.Diamond, graph.CMarkers[0].Shape);
            Assert.False(graph.CMarkers[1].Visible);
            Assert.Equal(0, graph.CMarkers[1].Trace);
            Assert.Equal(MkrShapeType.Plus, graph.CMarkers[1].Shape);
        }
    }
}
