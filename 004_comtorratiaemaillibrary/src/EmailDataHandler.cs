/*
 * Validates, caches, copies and saves email filter data. The Persist handed to the constructor
 * backs the per-account filter set that Filters builds on demand, while CopyFilters works against
 * whichever Persist the caller passes in. Every public method logs any exception and rethrows it
 * unchanged.
 */
using com.torratia.logginghandler;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.torratia.emaillibrary
{
    public class EmailDataHandler
    {
        /// <summary>
        /// Holds the filters of the account built most recently; null until the first Filters call.
        /// </summary>
        public EmailFilters _filters;
        /// <summary>
        /// Account whose filters _filters holds; it starts at 0, but the null check on _filters
        /// still forces the first build.
        /// </summary>
        private int _filtersAccountID;

        private Persist _perSistData;
        private bool _blnShowMessages;

        public EmailDataHandler() { }

        /// <summary>
        /// Built on the first call and cached; a call for a different emailAccountID builds that
        /// account's set.
        /// </summary>
        public EmailFilters Filters(int emailAccountID)
        {
            try
            {
                // Only one account is cached at a time, so alternating calls for accounts 1 and 2
                // rebuild on every call.
                if (_filters == null || _filtersAccountID != emailAccountID)
                {
                    _filters = new EmailFilters(ref _perSistData);
                    _filters.Build(emailAccountID);
                    // Recorded only after Build returns, so a build that throws is retried on the
                    // next call for that account.
                    _filtersAccountID = emailAccountID;
                }                   

                return _filters;
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }

        public EmailDataHandler(ref Persist persistData)
        {
            try
            {
                // Kept for later Filters calls, which pass it to each new EmailFilters.
                _perSistData = persistData;

                _blnShowMessages = false;
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }

        public bool ValidateFilter(EmailFilter filter, out List<string> filterProblems)
        {
            try
            {
                // Stays null while no problem is found, so a valid filter returns true with a null
                // list rather than an empty one.
                filterProblems = null;

                if (filter.FilterName == string.Empty)
                {
                    if(filterProblems == null)
                        filterProblems = new List<string>();

                    filterProblems.Add("* Select Filter Name");                    
                }

                // Both item lists must be non-null, otherwise Count throws, and the exception is
                // logged and rethrown. A "match all messages" filter has no match rows.
                if (filter.FilterMatchCondition != FilterMatchConditionType.MatchAllMessages && filter.UserSelectedFilterItems.Count == 0)
                {
                    if (filterProblems == null)
                        filterProblems = new List<string>();

                    filterProblems.Add("* Add Filter Selections");
                }

                if (filter.UserSelectedActionItems.Count == 0)
                {
                    if (filterProblems == null)
                        filterProblems = new List<string>();

                    filterProblems.Add("* Add Action Selections");
                }

                // Example: an empty name and no action items add two messages and return false.
                return (filterProblems == null);

            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Filters are read from and copied into the persistData passed in.
        /// </summary>
        public void CopyFilters(ref Persist persistData, List<int> filterIDs, int emailAccountDestinationID)
        {
            try
            {
                var copier = new DataTransfer();

                var accountFilters = new EmailFilters(ref persistData);

                // An ID with no matching filter is skipped without error, and an ID listed twice
                // is copied once per occurrence.
                foreach (var filterID in filterIDs)
                {                    
                    var filter = accountFilters.Find(filterID);

                    if(filter != null)                    
                        copier.AccountFilterCopy(ref persistData, filter, emailAccountDestinationID);                    
                }               
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }

        public void SaveAttachment(byte[] attachment, string attachmentName, string contentType, string filePath)
        {
            try
            {               
                // if an attachment is null or empty [0], no data returned
                if (attachment != null && attachment.Length > 0)
                {                                                                    
                    // Creates the file at filePath, replacing any existing file there with the
                    // attachment bytes.
                    System.IO.File.WriteAllBytes(filePath, attachment);                   
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ex);
                throw;
            }
        }
    }
}
