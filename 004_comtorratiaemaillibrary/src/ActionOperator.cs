/*
 * Pairs a numeric ID with display text for an action operator, both set once by the constructor.
 */
namespace com.torratia.emaillibrary
{
    public class ActionOperator
    {
        public int ID;
        public string Description;

        public ActionOperator(int id, string description)
        {
            ID = id;
            Description = description;
        }
    }
}
