namespace PlotPlus.Core.Labels
{
    /// <summary>
    /// How a plot shows the labels of its data points: as text or dots, and at which size (none
    /// given: the plot's own).
    /// </summary>
    public class DataLabels : ILabels
    {
        protected bool isDot = false;

        protected double size = double.NaN;

        //defaults

        public DataLabels() { }

        //copy constructor

        public DataLabels(DataLabels labels)
        {
            this.isDot = labels.isDot;
            this.size = labels.size;
        }

        //properties

        public virtual bool IsDot { get { return this.isDot; } set { this.isDot = value; } }

        public virtual double Size { get { return this.size; } }

        public void SetLabelSize(double size)
        {
            this.size = size;
        }
    }
}
