/*
 * Links an operator's ID and display text to the ComparisonEnum value it stands for, all set once
 * by the constructor.
 */
namespace com.torratia.emaillibrary
{    
    public class FilterObjectOperator
    {
        public int ID;
        public string Description;
        public ComparisonEnum Value;

        public FilterObjectOperator(int comparisonID, string comparisonDisplay, ComparisonEnum comparisonValue)
        {
            ID = comparisonID;
            Description = comparisonDisplay;
            Value = comparisonValue;
        }
    }
}
