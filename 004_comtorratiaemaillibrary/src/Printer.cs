/*
 * Pairs a printer's numeric ID with its name.
 */
namespace com.torratia.emaillibrary
{
    public class Printer
    {
        public int ID;
        public string Name;

        public Printer(int id, string name)
        {
            ID = id;
            Name = name;
        }
    }
}
