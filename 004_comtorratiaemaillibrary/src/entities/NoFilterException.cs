/*
 * An exception type with no members of its own, so handlers can catch it by type alone.
 */
using System;

namespace com.torratia.emaillibrary.entities
{
    public class NoFilterException : Exception
    {
    }
}
