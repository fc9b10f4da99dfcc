/*
 * Carries email-checking progress as event data: a status value, a running counter, and the total
 * that the counter counts toward.
 */
using System;



namespace com.torratia.emaillistener

{

    public class CheckingEmailArgs : EventArgs

    {

        public int Counter;

        public int TotalCount;

        public EmailCheckingStatusType EmailStatus;



        public CheckingEmailArgs(EmailCheckingStatusType emailStatus, int counter, int totalEmails)

        {

            EmailStatus = emailStatus;

            Counter = counter;

            TotalCount = totalEmails;

        }



        public CheckingEmailArgs(EmailCheckingStatusType emailStatus, int counter)

        {



            EmailStatus = emailStatus;

            Counter = counter;

            // When no total is given, the two-argument constructor sets TotalCount to 1.
            TotalCount = 1;



        }

    }

}
