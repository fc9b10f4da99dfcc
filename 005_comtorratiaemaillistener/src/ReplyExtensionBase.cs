/*
 * Abstract base that subclasses extend by implementing Subscribe against an untyped host object;
 * Name and Description are virtual and default to empty strings.
 */
using com.torratia.emaillibrary;



namespace com.torratia.emaillistener

{
    public abstract class ReplyExtensionBase

    {

        string m_Name = "";

        public virtual string Name

        {

            get { return m_Name; }

        }

        string m_Description = "";
        public virtual string Description
        {
            get { return m_Description; }
        }

        public ReplyExtensionBase()
        {
        }

        public abstract bool Subscribe(object host);

    }
}
