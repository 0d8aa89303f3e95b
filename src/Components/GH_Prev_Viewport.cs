/*
 * Grasshopper component that overlays Plots as bitmaps on Rhino viewports at a given screen
 * position. Each solve renders one plot to a bitmap and appends four things to lists kept aligned
 * by index: the bitmap, its pixel X, its pixel Y and its target viewport name. BeforeSolveInstance
 * disposes the old bitmaps and empties the lists before a new round of solves. DrawViewportMeshes
 * then walks the lists and draws each bitmap, always in front of scene geometry, only in the
 * viewports its name selects.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PlotPlus.Components
{
    public class GH_Prev_Viewport : GH_Prev__Base
    {

        /// <summary>
        /// Parallel lists: entry i of each one describes the same plot, so they must be appended
        /// together and in the same order.
        /// </summary>
        protected List<Bitmap> prev_image = new List<Bitmap>();
        protected List<int> prev_X = new List<int>();
        protected List<int> prev_Y = new List<int>();
        protected List<string> prev_views = new List<string>();

        public GH_Prev_Viewport()
          : base(
              "Viewport Display",
              "View Disp",
              "Overlay Plot on Rhino Viewport",
               Constants.ShortName,
               Constants.PreviewPanel)
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void BeforeSolveInstance()
        {
            // The display box restarts empty so that only this round's boundaries feed
            // ClippingBox.
            _displayBox = new BoundingBox();
            foreach (Bitmap image in prev_image) image.Dispose();
            prev_image = new List<Bitmap>();
            prev_X = new List<int>();
            prev_Y = new List<int>();
            prev_views = new List<string>();
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter
                (
                Constants.Plot.Name, 
                Constants.Plot.NickName,
                Constants.Plot.Input, 
                GH_ParamAccess.item
                );

            pManager[0].Optional = false;

            pManager.AddRectangleParameter
                (
                "Plot Boundary", 
                "B", 
                "The plot boundary in screen space pixels" + Environment.NewLine +
                "(Note: Rectangle is relative to the top of the viewport and should be placed below the X Axis of the Rhino World Top CPlane)",
                GH_ParamAccess.item
                );

            pManager[1].Optional = false;
            // Hidden keeps the rectangle itself from being previewed in the viewport.
            pManager[1].Hidden = true;

            pManager.AddTextParameter
                (
                "Viewport Name", 
                "N",
                ( 
                    "[Optional]" + Environment.NewLine + 
                    "List of viewport names to display plots over" + Environment.NewLine + 
                    "(Note: empty = Active Viewport only, 'All' = All Vieports"
                ), 
                GH_ParamAccess.item
                );

            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Plot plot = null;
            if (!DA.GetData(0, ref plot)) return;

            plot = new Plot(plot);

            Rectangle3d plotBoundary = new Rectangle3d();
            // Returning here happens before anything is appended, so a solve without a boundary
            // leaves all four lists the same length.
            if (!DA.GetData(1, ref plotBoundary)) return;

            plot.Boundary = plotBoundary;

            string prevView = string.Empty;
            // With no name given, the empty string remains, which later selects the active
            // viewport only.
            DA.GetData(2, ref prevView);
            
            plot.ShowGrids = showGrid;
            plot.ShowAxes = showAxis;
            plot.ShowLabels = showLabel;
            PreviewImage(plot);
            // The name is added after PreviewImage so it lands at the same index as the bitmap and
            // its position.
            prev_views.Add(prevView);
        }

        protected void PreviewImage(Plot plot)
        {
            // The union of all boundaries becomes the ClippingBox reported to Rhino.
            _displayBox.Union(plot.Boundary.BoundingBox);

            Point3d plotCorner = plot.Boundary.Corner(3);
            prev_X.Add((int)plotCorner.X);
            // Screen Y grows downward while the boundary sits below the world X axis, so the
            // absolute value converts it: a corner at (40, -120) gives pixel (40, 120). X is
            // truncated to an int as it stands.
            prev_Y.Add((int)Math.Abs(plotCorner.Y));

            Bitmap image = plot.ToBitmap(1);

            prev_image.Add(image);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.Plt_Prev_Viewport;
        public override Guid ComponentGuid => new Guid("6d44f92a-c899-4bc9-bd47-fd5b1c96b046");

        public override BoundingBox ClippingBox => _displayBox;

        public override void DrawViewportMeshes(IGH_PreviewArgs args)
        {
            // Nothing is drawn while the component is hidden or locked.
            if (Hidden) return;
            if (Locked) return;

            // AlwaysInFront keeps scene geometry from covering the overlay.
            args.Display.DepthMode = DepthMode.AlwaysInFront;

            bool isActive =
                    RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.Id == args.Viewport.Id;

            int i = 0;
            foreach (Bitmap image in prev_image)
            {
                // 'All' matches every viewport, and an exact name matches that viewport. An empty
                // name matches only the active viewport. Any other name draws nothing in a
                // viewport with a different name.
                bool isOutputView = prev_views[i] == "All";
                if (!isOutputView) isOutputView = prev_views[i] == args.Viewport.Name;
                if (!isOutputView & prev_views[i] == string.Empty) isOutputView = isActive;

                if (isOutputView)
                {
                    // A DisplayBitmap is created and disposed on each draw, while the source
                    // Bitmap lives until the next BeforeSolveInstance.
                    var bitmap = new DisplayBitmap(image);
                    args.Display.DrawBitmap(bitmap, prev_X[i], prev_Y[i]);
                    bitmap.Dispose();
                }
                i++;
            }

            base.DrawViewportMeshes(args);
        }
    }
}
