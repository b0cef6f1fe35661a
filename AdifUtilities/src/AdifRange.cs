namespace AdifUtilities
{
    /// <summary>
    /// The lowest and highest number allowed in a field of the _Range data type.
    /// </summary>
    public class AdifRange
    {
        public double LowerLimit;
        public double UpperLimit;

        public AdifRange(double lowerLimit, double upperLimit)
        {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        public bool Validate(string data)
        {
            double d;
            return AdifDataType.TryParseNumber(data, out d) && d >= LowerLimit && d <= UpperLimit;
        }
    }
}
