/*
 * Defines a text annotation that holds its content, placement frame, rotation, scale and styling,
 * and turns itself into Rhino text geometry, text dots or preview wrappers. It also defines a list
 * type for editing many labels at once. Every constructor first applies the default graphic and
 * font, then sets content and frame. Where a color is given, it also sets a solid fill and a text
 * color derived from that color. The rotation in degrees is recomputed whenever a frame is set
 * through a plane constructor, the Frame property or the plane overload of UpdateLabel. LabelSet
 * deep-copies labels and applies size or alignment changes to each member.
 */
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.Special;
using Rhino;
using Rhino.Collections;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PlotPlus
{
    public class Label : Element
    {
        /// <summary>
        /// Each new label gets a fresh GUID string. Only the copy constructor carries it over, so a
        /// copy reports the same ID as its source.
        /// </summary>
        private string id = Guid.NewGuid().ToString();
        protected Plane frame = Plane.WorldXY;
        /// <summary>
        /// NaN marks the absence of a parameter. HasParameter tests for exactly this value, so
        /// assigning NaN later removes the parameter again.
        /// </summary>
        protected double parameter = double.NaN;
        /// <summary>
        /// Rotation in degrees, measured from world X and kept in step with the frame by SetAngle.
        /// Setting Angle directly does not rotate the frame.
        /// </summary>
        protected double angle = 0.0;
        protected double scale = 1.0;
        protected string content = string.Empty;
        /// <summary>
        /// When set, ToTextEntity records the font color as the text color instead of the fill
        /// color.
        /// </summary>
        protected bool isDot = false;
        protected bool useTextColor = false;
        protected bool isActive = false;
        /// <summary>
        /// Raised only by the Content setter. Constructors, Clear and UpdateLabel write the content
        /// field directly and leave this flag as it was.
        /// </summary>
        protected bool isOverwritten = false;

        //defaults

        public Label() : base()
        {
            // Replaces the inherited graphic and font with the label defaults before any overload
            // applies its own values.
            SetDefaults();
        }

        //copy constructor

        public Label(Label label) : base(label)
        {
            // The ID is copied rather than regenerated, so the copy and its source share one ID.
            this.id = label.id;
            this.frame = new Plane(label.frame);
            this.parameter = label.parameter;
            this.angle = label.angle;
            this.scale = label.scale;
            this.content = label.content;
            this.isDot = label.isDot;
            this.isActive = label.isActive;
            this.useTextColor = label.useTextColor;
            this.isOverwritten = label.isOverwritten;
        }

        //overloads

        public Label(string content) : base()
        {
            SetDefaults();
            this.content = content;
        }

        /// <summary>
        /// Sets a parameter without a frame. The frame stays WorldXY, and HasParameter becomes true
        /// unless the parameter passed in is NaN.
        /// </summary>
        public Label(string content, double parameter) : base()
        {
            SetDefaults();
            this.content = content;
            this.parameter = parameter;
        }

        public Label(string content, Plane frame) : base()
        {
            SetDefaults();
            this.content = content;
            this.frame = new Plane(frame);
            // Derives the rotation from the supplied frame's X axis. For example, an X axis of
            // (0,1,0) gives an angle of 90.
            SetAngle();
        }

        public Label(string content, Plane frame, Color color) : base()
        {
            SetDefaults();
            this.content = content;
            this.frame = new Plane(frame);
            // Uses the color as a solid fill, then derives the font color from it through IsDark.
            this.graphic.SetSolid(color);
            this.font.Color = color.IsDark();
            SetAngle();
        }

        public Label(string content, Point3d origin) : base()
        {
            SetDefaults();
            this.content = content;
            // Point overloads build a world-aligned frame at the origin and skip SetAngle, because
            // the angle is already 0 for a world X axis.
            this.frame = new Plane(origin, Vector3d.XAxis, Vector3d.YAxis);
        }

        public Label(string content, Point3d origin, Color color) : base()
        {
            SetDefaults();
            this.content = content;
            this.frame = new Plane(origin, Vector3d.XAxis, Vector3d.YAxis);
            this.graphic.SetSolid(color);
            this.font.Color = color.IsDark();
        }

        public Label(double content) : base()
        {
            SetDefaults();
            // The number is formatted with ToString under the current culture, so the decimal
            // separator follows the machine's settings.
            this.content = content.ToString();
        }

        public Label(double content, Plane frame) : base()
        {
            SetDefaults();
            this.content = content.ToString();
            this.frame = new Plane(frame);
            SetAngle();
        }

        public Label(double content, Plane frame, Color color) : base()
        {
            SetDefaults();
            this.content = content.ToString();
            this.frame = new Plane(frame);
            this.graphic.SetSolid(color);
            this.font.Color = color.IsDark();
            SetAngle();
        }

        public Label(double content, Point3d origin) : base()
        {
            SetDefaults();
            this.content = content.ToString();
            this.frame = new Plane(origin, Vector3d.XAxis, Vector3d.YAxis);
        }

        public Label(double content, Point3d origin, Color color) : base()
        {
            SetDefaults();
            this.content = content.ToString();
            this.frame = new Plane(origin, Vector3d.XAxis, Vector3d.YAxis);
            this.graphic.SetSolid(color);
            this.font.Color = color.IsDark();
        }

        //properties

        public virtual double Scale { get { return scale; } set { this.scale = value; } }

        public virtual string ID { get { return this.id; } }

        public bool IsOverwritten { get { return this.isOverwritten; } }

        /// <summary>
        /// Active means non-empty content, so Clear makes a label inactive, and the parameterless
        /// constructor yields an inactive label.
        /// </summary>
        public bool IsActive { get { return this.content != string.Empty; } }

        public double Angle { get { return angle; } set { this.angle = value; } }

        /// <summary>
        /// The getter returns a new Plane and the setter stores one. Setting the frame also
        /// recomputes the angle from its X axis.
        /// </summary>
        public virtual Plane Frame { get { return new Plane(this.frame); } set { this.frame = new Plane(value); SetAngle(); } }

        public virtual double Parameter { get { return this.parameter; } set { this.parameter = value; } }

        /// <summary>
        /// Assigning through this property marks the label as overwritten, unlike the other paths
        /// that change content.
        /// </summary>
        public virtual string Content { get { return this.content; } set { this.isOverwritten = true; this.content = value; } }

        public virtual TextVerticalAlignment Vertical { get { return this.font.RhinoVerticalAlignment; } set { this.font.RhinoVerticalAlignment = value; } }

        public virtual TextHorizontalAlignment Horizontal { get { return this.font.RhinoHorizontalAlignment; } set { this.font.RhinoHorizontalAlignment = value; } }

        public virtual bool HasParameter { get { return !double.IsNaN(this.parameter); } }

        public virtual bool IsDot { get { return this.isDot; } set { this.isDot = value; } }

        public virtual bool UseTextColor { get { return this.useTextColor; } set { this.useTextColor = value; } }

        //functions

        public void Clear()
        {
            this.content = string.Empty;
        }

        private void SetDefaults()
        {
            this.graphic = Graphics.Solid;
            this.font = Fonts.Label;
        }

        private void SetAngle()
        {
            // VectorAngle measured in the WorldXY plane gives a directional angle in radians,
            // which is converted to degrees. An X axis of (0,-1,0) yields 270, not 90.
            this.angle = Vector3d.VectorAngle(Vector3d.XAxis, frame.XAxis, Plane.WorldXY) / Math.PI * 180;
        }

        /// <summary>
        /// Replaces only the content. Frame, angle, style and the overwritten flag are left
        /// untouched.
        /// </summary>
        public void UpdateLabel(string item)
        {
            this.content = item;
        }

        /// <summary>
        /// Resets the frame to world-aligned axes at the origin without calling SetAngle, so the
        /// angle keeps its previous value.
        /// </summary>
        public void UpdateLabel(string item, Point3d origin, Color color)
        {
            this.content = item;
            this.frame = new Plane(origin, Vector3d.XAxis, Vector3d.YAxis);
            this.graphic.Fill = color;
            this.graphic.Stroke = color;
            this.font.Color = color.IsDark();
        }

        public void UpdateLabel(string item, Plane frame, Color color)
        {
            this.content = item;
            // The frame is stored as given, and SetAngle then derives the rotation from its X
            // axis.
            this.frame = frame;
            SetAngle();
            this.graphic.Fill = color;
            this.graphic.Stroke = color;
            this.font.Color = color.IsDark();
        }

        public Text3d ToText3d()
        {
            // Height is the font size times the scale; for example, size 2.5 at scale 2 gives 5.
            // The same value is passed to the constructor and assigned again below.
            Text3d text = new Text3d(this.content, this.frame, font.Size * scale);
            text.HorizontalAlignment = this.Horizontal;
            text.VerticalAlignment = this.Vertical;
            text.Height = font.Size * scale;
            return text;
        }

        public TextEntity ToTextEntity(bool hasStyle = true)
        {
            // Works on a duplicate of the active document's current dimension style, so the
            // document's style is not modified. An active Rhino document is required.
            DimensionStyle ds = RhinoDoc.ActiveDoc.DimStyles.Current.Duplicate() as DimensionStyle;
            // Without styling, the duplicate keeps the document's settings. The entity properties
            // set after Create still override font, orientation, alignment and height.
            if (hasStyle)
            {
                ds.Font = this.font.ToRhinoFont();
                ds.TextOrientation = TextOrientation.InPlane;
                ds.TextHorizontalAlignment = this.Horizontal;
                ds.TextVerticalAlignment = this.Vertical;
                ds.TextHeight = font.Size * scale;
            }
            // A dimension scale of 1 keeps the text height from being multiplied by the style's
            // scale.
            ds.DimensionScale = 1.00;

            TextEntity text = TextEntity.Create(this.Content, this.frame, ds, false, 0, 0);
            text.TextOrientation = TextOrientation.InPlane;
            text.Plane = frame;
            text.Font = font.ToRhinoFont();
            text.TextHorizontalAlignment = this.Horizontal;
            text.TextVerticalAlignment = this.Vertical;
            text.TextHeight = font.Size * scale;
            text.DimensionScale = 1.00;
            // Styling is stored in the entity's user dictionary under fixed keys: colors as ARGB
            // integers, alignments as enum names and rotation as the stored angle in degrees, not
            // one read back from the plane.
            text.UserDictionary.Set("rotation", angle);
            text.UserDictionary.Set("color", this.graphic.Fill.ToArgb());
            // Dots, and labels flagged to use their text color, record the font color. All others
            // record the fill color, so their fill and text colors coincide.
            if (this.isDot || this.useTextColor)
                text.UserDictionary.Set("textColor", font.Color.ToArgb());
            else
                text.UserDictionary.Set("textColor", this.graphic.Fill.ToArgb());

            text.UserDictionary.Set("horizontal", this.Horizontal.ToString());
            text.UserDictionary.Set("vertical", this.Vertical.ToString());
            text.UserDictionary.Set("isDot", this.isDot);
            return text;
        }

        public TextDot ToTextDot()
        {
            TextDot text = new TextDot(this.content, this.frame.Origin);
            // The dot font height is an integer, so the scaled size is truncated; for example, 2.7
            // becomes 2.
            text.FontHeight = (int)(font.Size * scale);
            return text;
        }

        public PreviewText ToPreviewText()
        {
            // The preview takes its own copy of this label when called, so later edits to this
            // label do not reach it.
            return new PreviewText(this);
        }

        public PreviewDot ToPreviewDot()
        {
            return new PreviewDot(this);
        }
    }
    
    /// <summary>
    /// A list of labels with one plane. The plane is copied only when cloning another LabelSet; the
    /// List constructor leaves it at WorldXY.
    /// </summary>
    public class LabelSet : List<Label>
    {
        protected Plane plane = Plane.WorldXY;

        public LabelSet() { }

        /// <summary>
        /// Deep copy: each label goes through the Label copy constructor, so IDs carry over.
        /// </summary>
        public LabelSet(LabelSet labels) { foreach (Label label in labels) this.Add(new Label(label)); this.plane = new Plane(labels.plane); }

        public LabelSet(List<Label> labels) { foreach (Label label in labels) this.Add(new Label(label)); }

        /// <summary>
        /// Builds a fresh list on each read, so editing the returned list does not move any label.
        /// </summary>
        public virtual List<Plane> Frames { get { List<Plane> frames = new List<Plane>(); foreach (Label label in this) frames.Add(new Plane(label.Frame)); return frames; } }

        public virtual List<string> Contents { get { List<string> contents = new List<string>(); foreach (Label label in this) contents.Add(label.Content); return contents; } }

        /// <summary>
        /// True if any label has a parameter; an empty set returns false.
        /// </summary>
        public virtual bool HasParameters { get { foreach (Label label in this) { if (label.HasParameter) return true; } return false; } }

        /// <summary>
        /// True if any label is a dot; an empty set returns false.
        /// </summary>
        public virtual bool IsDot { get { foreach (Label label in this) { if (label.IsDot) return true; } return false; } }

        /// <summary>
        /// Sets the font size on each label. The output height is this size times each label's own
        /// scale.
        /// </summary>
        public void SetLabelSize(double size) { foreach (Label label in this) label.Font.Size = size; }

        public void SetHorizontalAlignment(TextHorizontalAlignment horizontal) { foreach (Label label in this) label.Horizontal = horizontal; }

        public void SetVerticalAlignment(TextVerticalAlignment vertical) { foreach (Label label in this) label.Vertical = vertical; }
    }
}
