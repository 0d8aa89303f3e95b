/*
 * Holds the preview and bake machinery shared by all plot components. Each solution starts in
 * BeforeSolveInstance, which replaces every preview list and the clipping box. A subclass's
 * SolveInstance then builds a Plot and passes it to PreviewPlot, which sorts its curves, meshes,
 * texts and dots into those lists and grows the box. DrawViewportMeshes draws the lists either in
 * the selection colour or in each item's own colours. BakeGeometry writes the same lists into the
 * Rhino document as coloured objects. The lists are the only link between solving, drawing and
 * baking, so anything PreviewPlot does not add is neither drawn nor baked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Components;
using Grasshopper.Kernel.Types;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Display;
using System.Drawing;

namespace PlotPlus.Components
{
    public abstract class GH_Plot__Base : GH_Component
    {

        /// <summary>
        /// Returned as ClippingBox so the viewport does not clip the preview; it only grows during
        /// a solution.
        /// </summary>
        protected BoundingBox _displayBox = new BoundingBox();
        /// <summary>
        /// Data point shapes that carry a curve; drawn and baked with their stroke colour.
        /// </summary>
        protected List<Shape> prev_curves = new List<Shape>();
        protected List<Shape> prev_axisCurves = new List<Shape>();
        /// <summary>
        /// Data point shapes that carry a mesh, plus the legend swatch shapes; baked with their
        /// fill colour.
        /// </summary>
        protected List<Shape> prev_meshes = new List<Shape>();
        /// <summary>
        /// Data labels as text, filled only when the plot shows labels and is not in dot mode;
        /// prev_dataDot holds the dot mode labels instead.
        /// </summary>
        protected List<PreviewText> prev_dataText = new List<PreviewText>();
        protected List<PreviewDot> prev_dataDot = new List<PreviewDot>();
        protected List<PreviewText> prev_titles = new List<PreviewText>();
        protected List<PreviewText> prev_axisLabels = new List<PreviewText>();
        protected List<PreviewText> prev_legendLabels = new List<PreviewText>();

        public GH_Plot__Base() : base("CH_Plot__Base", "Nickname", "Description", "Category", "Subcategory") { }
        public GH_Plot__Base(string Name, string NickName, string Description, string Category, string Subcategory) : base(Name, NickName, Description, Category, Subcategory) { }

        protected override void BeforeSolveInstance()
        {
            // Replacing the lists is what keeps geometry from earlier solutions out of the
            // preview, because PreviewPlot only ever adds.
            _displayBox = new BoundingBox();
            prev_curves = new List<Shape>();
            prev_axisCurves = new List<Shape>();
            prev_meshes = new List<Shape>();
            prev_dataText = new List<PreviewText>();
            prev_dataDot = new List<PreviewDot>();
            prev_titles = new List<PreviewText>();
            prev_axisLabels = new List<PreviewText>();
            prev_legendLabels = new List<PreviewText>();
        }

        protected void PreviewPlot(Plot plot)
        {
            // The box is unioned rather than replaced, so several PreviewPlot calls in one
            // solution share one clipping box.
            _displayBox.Union(plot.Boundary.BoundingBox);
            foreach (DataPoint point in plot.PreviewDataPoints)
            {
                // A point with both a curve and a mesh is added to both lists, so its curve and
                // its mesh are each drawn and baked.
                if (point.Curve != null) { prev_curves.Add(point.Shape); }
                if (point.Mesh != null) { prev_meshes.Add(point.Shape); }
            }

            // The title is collected only when ShowTitle is set; axis and legend content below is
            // always collected.
            if (plot.ShowTitle) prev_titles.Add(plot.Title.TitleObject.ToPreviewText());
            prev_axisCurves.AddRange(plot.AxisShapes);
            prev_axisLabels.AddRange(plot.AxisPreviewText);
            prev_legendLabels.AddRange(plot.LegendPreviewText);
            // Legend shapes go into the mesh list, so they are drawn and baked exactly like data
            // meshes.
            prev_meshes.AddRange(plot.LegendPreviewShapes);
            if (plot.ShowLabels)
            {
                // Dots and text are exclusive: IsDot decides which single list receives the data
                // labels.
                if (plot.IsDot) prev_dataDot.AddRange(plot.DataPreviewDots);
                else prev_dataText.AddRange(plot.DataPreviewText);
            }
        }



        /// <summary>
        /// Empty here; the intermediate base classes and concrete components register the real
        /// parameters.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager){}

        protected override void RegisterOutputParams(GH_OutputParamManager pManager){}

        protected override void SolveInstance(IGH_DataAccess DA){}

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("7d88610c-5e8a-4adb-adc8-81988a4c5e48");
        #region Preview and Baking

        public override BoundingBox ClippingBox => _displayBox;
        public override void DrawViewportMeshes(IGH_PreviewArgs args)
        {

            // A hidden or locked component returns before drawing anything from the lists.
            if (this.Hidden) return;
            if (this.Locked) return;
            DisplayMaterial mat = new DisplayMaterial();
            // The selection material turns a selected plot into one flat highlight colour.
            if (Attributes.Selected)
            {
                mat = args.ShadeMaterial_Selected;
            }
            else
            {
                mat = args.ShadeMaterial;
            }

            Color strokeColor = mat.Diffuse;
            if (Attributes.Selected)
            {
                // In the selected branch every element uses the material's diffuse colour, axes
                // are drawn at weight 1, and data dots get a transparent fill.
                for (int i = 0; i < prev_axisCurves.Count; i++) args.Display.DrawCurve(prev_axisCurves[i].Curve, strokeColor, 1);
                for (int i = 0; i < prev_curves.Count; i++) args.Display.DrawCurve(prev_curves[i].Curve, strokeColor, (int)prev_curves[i].Graphic.Weight);
                for (int i = 0; i < prev_meshes.Count; i++) args.Display.DrawMeshShaded(prev_meshes[i].Mesh, mat);
                for (int i = 0; i < prev_axisLabels.Count; i++) args.Display.DrawText(prev_axisLabels[i].Value, strokeColor);
                for (int i = 0; i < prev_legendLabels.Count; i++) args.Display.DrawText(prev_legendLabels[i].Value, strokeColor);
                for (int i = 0; i < prev_titles.Count; i++) args.Display.DrawText(prev_titles[i].Value, strokeColor);
                for (int i = 0; i < prev_dataText.Count; i++) args.Display.DrawText(prev_dataText[i].Value, mat.Diffuse);
                for (int i = 0; i < prev_dataDot.Count; i++) args.Display.DrawDot(prev_dataDot[i].Value, Color.Transparent, mat.Diffuse, mat.Diffuse);
            }
            else
            {
                for (int i = 0; i < prev_axisCurves.Count; i++) args.Display.DrawCurve(prev_axisCurves[i].Curve, prev_axisCurves[i].Graphic.Stroke, (int)prev_axisCurves[i].Graphic.Weight);
                // Data curves are drawn one pixel heavier than their weight, and the int cast
                // truncates weights: a Weight of 1.8 draws at 2 for data curves and at 1 for axes.
                for (int i = 0; i < prev_curves.Count; i++) args.Display.DrawCurve(prev_curves[i].Curve, prev_curves[i].Graphic.Stroke, (int)prev_curves[i].Graphic.Weight + 1);
                // Unselected meshes are shown with their own vertex colours instead of a material.
                for (int i = 0; i < prev_meshes.Count; i++) args.Display.DrawMeshFalseColors(prev_meshes[i].Mesh);
                for (int i = 0; i < prev_axisLabels.Count; i++) args.Display.DrawText(prev_axisLabels[i].Value, prev_axisLabels[i].TextColor);
                for (int i = 0; i < prev_legendLabels.Count; i++) args.Display.DrawText(prev_legendLabels[i].Value, prev_legendLabels[i].TextColor);
                for (int i = 0; i < prev_titles.Count; i++) args.Display.DrawText(prev_titles[i].Value, prev_titles[i].FillColor);
                for (int i = 0; i < prev_dataText.Count; i++) args.Display.DrawText(prev_dataText[i].Value, prev_dataText[i].TextColor);
                for (int i = 0; i < prev_dataDot.Count; i++) args.Display.DrawDot(prev_dataDot[i].Value, prev_dataDot[i].FillColor, prev_dataDot[i].TextColor, prev_dataDot[i].StrokeColor);
            }

            base.DrawViewportMeshes(args);
        }

        public override void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids)
        {
            // One black material is shared by every baked mesh and curve item; the visible colour
            // comes from the attributes set per object.
            GH_Material mat = new GH_Material(Color.Black);
            // Nothing is baked when the component reports that it cannot bake.
            if (IsBakeCapable)
            {
                //Bake Meshes
                foreach (Shape shape in prev_meshes)
                {
                    // One attributes object, passed in or created once from the document defaults,
                    // is reused and changed for every object, so each loop sets the colour source
                    // and colours again before adding.
                    if (att == null) att = doc.CreateDefaultAttributes();
                    GH_CustomPreviewItem item = new GH_CustomPreviewItem()
                    {
                        Geometry = GH_Convert.ToGeometricGoo(shape.Mesh),
                        Material = mat,
                        Shader = mat.Value,
                        Colour = mat.Value.Diffuse
                    };

                    // Colour from object makes the baked mesh show shape.Graphic.Fill on screen
                    // and in print rather than a layer colour.
                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    att.ObjectColor = shape.Graphic.Fill;
                    att.PlotColor = shape.Graphic.Fill;
                    Guid guid = item.PushToRhinoDocument(doc, att);
                    // An empty Guid means nothing was added, so it is left out of the returned
                    // ids.
                    if (guid != Guid.Empty)
                    {
                        obj_ids.Add(guid);
                    }
                }
                // Bake Curves
                foreach (Shape shape in prev_curves)
                {
                    if (att == null) att = doc.CreateDefaultAttributes();
                    Guid guid = Guid.Empty;
                    GH_CustomPreviewItem item = new GH_CustomPreviewItem()
                    {
                        Geometry = GH_Convert.ToGeometricGoo(shape.Curve),
                        Material = mat,
                        Shader = mat.Value,
                        Colour = mat.Value.Diffuse
                    };

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    // Curves and axes are coloured by stroke, while meshes above use fill.
                    att.ObjectColor = shape.Graphic.Stroke;
                    att.PlotColor = shape.Graphic.Stroke;
                    guid = item.PushToRhinoDocument(doc, att);

                    if (guid != Guid.Empty)
                    {
                        obj_ids.Add(guid);
                    }
                }
                // Bake Axis
                foreach (Shape shape in prev_axisCurves)
                {
                    if (att == null) att = doc.CreateDefaultAttributes();
                    Guid guid = Guid.Empty;
                    GH_CustomPreviewItem item = new GH_CustomPreviewItem()
                    {
                        Geometry = GH_Convert.ToGeometricGoo(shape.Curve),
                        Material = mat,
                        Shader = mat.Value,
                        Colour = mat.Value.Diffuse
                    };

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    att.ObjectColor = shape.Graphic.Stroke;
                    att.PlotColor = shape.Graphic.Stroke;
                    guid = item.PushToRhinoDocument(doc, att);

                    if (guid != Guid.Empty)
                    {
                        obj_ids.Add(guid);
                    }
                }
                //Bake Axis and Legend Labels
                foreach (PreviewText label in prev_axisLabels.Concat(prev_legendLabels))
                {
                    // Axis and legend labels are baked in one pass over both lists, as text
                    // entities in their text colour.
                    if (att == null) att = doc.CreateDefaultAttributes();

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    att.ObjectColor = label.TextColor;
                    att.PlotColor = label.TextColor;

                    Guid guid = doc.Objects.AddText(label.Label.ToTextEntity(false), att);
                    if (guid != Guid.Empty) obj_ids.Add(guid);
                }
                // Bake Data Labels
                foreach (PreviewText label in prev_dataText)
                {
                    if (att == null) att = doc.CreateDefaultAttributes();

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    // Data labels take their fill colour, while axis, legend and title labels take
                    // their text colour.
                    att.ObjectColor = label.FillColor;
                    att.PlotColor = label.FillColor;

                    Guid guid = doc.Objects.AddText(label.Label.ToTextEntity(false), att);
                    if (guid != Guid.Empty) obj_ids.Add(guid);
                }
                foreach (PreviewDot dot in prev_dataDot)
                {
                    if (att == null) att = doc.CreateDefaultAttributes();

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    att.ObjectColor = dot.FillColor;
                    att.PlotColor = dot.FillColor;

                    // dot.Value is the same object the viewport passes to DrawDot, so the baked
                    // dot matches the preview.
                    Guid guid = doc.Objects.AddTextDot(dot.Value, att);
                    if (guid != Guid.Empty) obj_ids.Add(guid);
                }
                //Bake Title Label
                foreach (PreviewText label in prev_titles)
                {
                    if (att == null) att = doc.CreateDefaultAttributes();

                    att.ColorSource = ObjectColorSource.ColorFromObject;
                    att.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
                    att.ObjectColor = label.TextColor;
                    att.PlotColor = label.TextColor;

                    Guid guid = doc.Objects.AddText(label.Label.ToTextEntity(false), att);
                    if (guid != Guid.Empty) obj_ids.Add(guid);
                }
            }
        }
        #endregion
    }
}
