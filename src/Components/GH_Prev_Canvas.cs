/*
 * Floating Grasshopper parameter that draws an incoming Plot directly on the canvas inside a
 * resizable box. During collection, every branch of every source is renumbered into consecutive
 * paths and wrapped as GH_ObjectWrapper. After collection, the first item of the first branch
 * becomes the plot field, as a new Plot instance, if it holds a Plot. ResizableComponentAttributes
 * reads that field and the five show flags on each Objects-channel paint and fits the plot to the
 * box before drawing it. Menu toggles flip the flags, record undo and expire the solution, and
 * Write and Read persist the flags with true as the default.
 */
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PlotPlus.Components
{
    public class GH_Prev_Canvas : GH_Param<GH_ObjectWrapper>
    {
        /// <summary>
        /// Display switches that Render copies onto the plot before each draw. Each one is toggled
        /// from the context menu and saved under its own key.
        /// </summary>
        public bool showGridX = true;
        public bool showGridY = true;
        public bool showAxisX = true;
        public bool showAxisY = true;
        public bool showLabel = true;

        /// <summary>
        /// Set only by OnVolatileDataCollected and cleared at the start of every collection. Render
        /// draws no plot while it is null.
        /// </summary>
        public Plot plot = null;

        protected override GH_ObjectWrapper InstantiateT()
        {
            return new GH_ObjectWrapper();
        }

        public GH_Prev_Canvas()
          : base(new GH_InstanceDescription(
              "Canvas Display",
              "Canvas Disp",
              "Grasshopper Plot Viewer Component", 
              Constants.ShortName, 
              Constants.PreviewPanel), GH_ParamAccess.item)
        {
            plot = null;
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override void CreateAttributes()
        {
            // These attributes supply the resizable box and the plot drawing in place of the
            // default parameter appearance.
            m_attributes = new ResizableComponentAttributes(this);
        }

        public override GH_ParamKind Kind => GH_ParamKind.floating;

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Prev_Component;

        public override Guid ComponentGuid => new Guid("a1f90a81-94df-4d16-8548-83c85faa474e");

        protected override void CollectVolatileData_FromSources()
        {
            // Clearing first keeps data from an earlier solution from lingering when every source
            // turns out blank, failed or empty.
            base.VolatileData.Clear();
            plot = null;

            if (SourceCount == 0)
                return;
            // The counter is shared across all sources. Two sources with 2 and 1 branches yield
            // paths {0}, {1} and {2}, so the original paths are not kept.
            int idx = -1;

            foreach (IGH_Param source in Sources)
            {
                source.CollectData();
                // Sources whose collection left them blank or failed are skipped without any
                // message.
                if (source.Phase == GH_SolutionPhase.Blank || source.Phase == GH_SolutionPhase.Failed)
                    continue;

                IGH_Structure src = source.VolatileData;
                if (src is null || src.IsEmpty)
                    continue;

                // Number trees are wrapped item by item without Cast_Object, with one new path per
                // branch.
                if (src is GH_Structure<GH_Number> numberStructure)
                {
                    foreach (List<GH_Number> branch in numberStructure.Branches)
                    {
                        ++idx;
                        base.m_data.AppendRange(branch.Select(number => new GH_ObjectWrapper(number)), new GH_Path(idx));
                    }
                }
                else
                {
                    // Other structures go through Cast_Object. Null items are appended as nulls,
                    // while items that fail to cast are left out and reported as a warning.
                    for (int i = 0; i <= src.PathCount - 1; ++i)
                    {
                        ++idx;
                        GH_Path p = new GH_Path(idx);
                        System.Collections.IList l = src.get_Branch(i);
                        foreach (IGH_Goo t in l)
                        {
                            if (t is null)
                            {
                                base.m_data.Append(null, p);
                            }
                            else
                            {
                                GH_ObjectWrapper objectWrapper = Cast_Object(t);
                                if (objectWrapper is null)
                                    AddRuntimeMessage(
                                  GH_RuntimeMessageLevel.Warning,
                                  string.Format("Data conversion failed from {0} to {1}", t.TypeName, base.TypeName));
                                else
                                    base.m_data.Append(objectWrapper, p);
                            }
                        }
                    }
                }
            }
            m_data.TrimExcess();
        }

        protected override void OnVolatileDataCollected()
        {
            // Only the first item of the first branch is used. If it is missing, null or not a Plot,
            // nothing is drawn.
            plot = null; 
            
            if (!m_data.IsEmpty)
            {
                if (m_data.get_DataList(0).Count > 0 && m_data.get_DataList(0)[0] != null)
                {
                    if (m_data.get_DataList(0)[0].Value is Plot)
                    {
                        // The new Plot is built from the wrapped value, so Render's later changes
                        // to Boundary and the show flags go to this instance.
                        plot = new Plot((Plot)m_data.get_DataList(0)[0].Value);
                    }
                }
            }
        }

        #region UI Methods

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.Menu_AppendWireDisplay(menu);
            base.Menu_AppendDisconnectWires(menu);
            base.Menu_AppendSeparator(menu);


            Menu_AppendItem(menu, "Axes X", AxisXClick, true, showAxisX);
            Menu_AppendItem(menu, "Grid X", GridXClick, true, showGridX);

            base.Menu_AppendSeparator(menu);

            Menu_AppendItem(menu, "Axes Y", AxisYClick, true, showAxisY);
            Menu_AppendItem(menu, "Grid Y", GridYClick, true, showGridY);

            base.Menu_AppendSeparator(menu);

            Menu_AppendItem(menu, "Labels", LabelClick, true, showLabel);
            
        }

        private void GridXClick(object sender, EventArgs e)
        {
            // Undo is recorded before the flag flips, so undoing restores the earlier value.
            // ExpireSolution(true) then recomputes and repaints. The other toggles follow the same
            // order.
            base.RecordUndoEvent("Show X Grid");
            this.showGridX = !this.showGridX;
            base.ExpireSolution(true);
        }

        private void GridYClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show Y Grid");
            this.showGridY = !this.showGridY;
            base.ExpireSolution(true);
        }
        private void AxisXClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show X Axis");
            this.showAxisX = !this.showAxisX;
            base.ExpireSolution(true);
        }

        private void AxisYClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show Y Axis");
            this.showAxisY = !this.showAxisY;
            base.ExpireSolution(true);
        }
        private void LabelClick(object sender, EventArgs e)
        {
            base.RecordUndoEvent("Show Label");
            this.showLabel = !this.showLabel;
            base.ExpireSolution(true);
        }
        #endregion

        #region Write / Read


        /// <summary>
        /// The flags are written before the base data, and their keys must match those Read looks
        /// up.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.SetBoolean("ShowGridX", showGridX);
            writer.SetBoolean("ShowGridY", showGridY);

            writer.SetBoolean("ShowAxisX", showAxisX);
            writer.SetBoolean("ShowAxisY", showAxisY);

            writer.SetBoolean("ShowLabel", showLabel);

            return base.Write(writer);
        }


        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // A missing key yields true, so files saved without these flags open with everything
            // shown.
            showGridX = !reader.ItemExists("ShowGridX") || reader.GetBoolean("ShowGridX");
            showGridY = !reader.ItemExists("ShowGridY") || reader.GetBoolean("ShowGridY");
            
            showAxisX = !reader.ItemExists("ShowAxisX") || reader.GetBoolean("ShowAxisX");
            showAxisY = !reader.ItemExists("ShowAxisY") || reader.GetBoolean("ShowAxisY");

            showLabel = !reader.ItemExists("ShowLabel") || reader.GetBoolean("ShowLabel");

            return base.Read(reader);
        }

        #endregion

    }

    /// <summary>
    /// Canvas attributes that give GH_Prev_Canvas a resizable body with an input grip and no output
    /// grip.
    /// </summary>
    public class ResizableComponentAttributes : GH_ResizableAttributes<GH_Prev_Canvas>
    {
        public ResizableComponentAttributes(GH_Prev_Canvas owner) : base(owner)
        {
            // Starting size is 200 by 100. MinimumSize stops resizing below 100 by 100.
            Bounds = new Rectangle(0, 0, 200, 100);
        }

        public override bool HasOutputGrip => false;

        protected override Size MinimumSize => new Size(100, 100);

        /// <summary>
        /// Six-pixel borders on each side act as the drag zones for resizing.
        /// </summary>
        protected override Padding SizingBorders => new Padding(6);

        protected override void Layout()
        {
            // Maintain the existing Bounds width and height, but update the pivot.
            Bounds = new RectangleF(Pivot, Bounds.Size);
        }

        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
            GH_Prev_Canvas comp = Owner;

            float pad = 10;

            // Incoming wires are drawn on their own channel, before the body is painted on the
            // Objects channel.
            if (channel == GH_CanvasChannel.Wires)
                RenderIncomingWires(canvas.Painter, Owner.Sources, Owner.WireDisplay);

            if (channel != GH_CanvasChannel.Objects)
                return;
            
            var cps = GH_Capsule.CreateCapsule(Bounds, GH_Palette.Normal, 5, 30);

            // SetJaggedEdges(false, true) leaves the left edge, which carries the input grip,
            // smooth and makes the right edge jagged.
            cps.AddInputGrip(InputGrip.Y);
            cps.SetJaggedEdges(false, true);
            cps.Render(graphics, Selected, Owner.Locked, true);
            cps.Dispose();

            // WHITE BACKGROUND
            RectangleF plotBG = new RectangleF
                (
                    Bounds.X + (pad / 2),
                    Bounds.Y + (pad / 2),
                    Bounds.Width - pad,
                    Bounds.Height - pad
                );
            // FILL
            using (var brush = new SolidBrush(Color.FromArgb(100, 255,255,255))) graphics.FillRectangle(brush, plotBG);

            // The plot area is inset by pad/2 = 5 pixels on every side: with Bounds at
            // (0,0,200,100) it is (5,5,190,90), the same rectangle outlined in black at the end.
            if (comp.plot != null)
            {
                // Boundary follows the current box on every paint, so resizing the component
                // refits the plot the next time it is drawn.
                comp.plot.Boundary = new Rectangle3d(Plane.WorldXY.Set(plotBG.X, plotBG.Y, 0), plotBG.Width, plotBG.Height).Flip();
                comp.plot.RenderPlot();
                comp.plot.ShowGridsX = comp.showGridX;
                comp.plot.ShowAxesX = comp.showAxisX;
                comp.plot.ShowGridsY = comp.showGridY;
                comp.plot.ShowAxesY = comp.showAxisY;
                comp.plot.ShowLabels = comp.showLabel;
                comp.plot.RenderToGraphics(graphics);
            }
            
            // The border is drawn last so that it stays visible over the plot.
            using (var pen = new Pen(Color.Black)) graphics.DrawRectangle(pen, plotBG.X, plotBG.Y, plotBG.Width, plotBG.Height);
        }
    }
}
