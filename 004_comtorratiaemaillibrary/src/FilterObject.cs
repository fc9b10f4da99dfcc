/*
 * Describes an item that filters can test, with a TypeCode for its data type and the operators
 * allowed on it.
 */
using System;

namespace com.torratia.emaillibrary
{
    public class FilterObject
    {
        public int ID;
        public string Description;
        public TypeCode DataType;
        public FilterObjectOperatorList FilterObjectOperators;    

        public FilterObject() { }

        public FilterObject(int filterObjectID, string filterObjectDescription, TypeCode dataType)
        {
            ID = filterObjectID;
            Description = filterObjectDescription;
            // FilterObjectOperators is left null by this constructor.
            DataType = dataType;
        }
    }
}
