namespace BrainDescript
{
    /// <summary>
    /// A point in the brain's space: a vertex of the brain surface or an electrode centre.
    /// </summary>
    public class point3
    {
        public double x;
        public double y;
        public double z;
    }
}
