using com.torratia.utilities;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.torratia.emaillibrary
{
    public class EmailDataHandler
    {
        public EmailFilters _filters;

        private Persist _perSistData;
        private bool _blnShowMessages;

        public EmailDataHandler() { }

        /// <summary>
        /// Built once on the first call and cached, so later calls return the same set even for a
        /// different emailAccountID.
        /// </summary>
        public EmailFilters Filters(int emailAccountID)
        {
            try
            {
                if (_filters == null)
                {
                    // When the parameterless constructor was used, _perSistData is still null
                    // here.
                    _filters = new EmailFilters(ref _perSistData);
                    _filters.Build(emailAccountID);
                }                   

                return _filters;
            }
            catch (Exception ex)
            {
                LoggingHandler.LogError(ex);
                throw;
            }
        }

        public EmailDataHandler(ref Persist persistData)
        {
            try
            {
                _perSistData = persistData;

                _blnShowMessages = false;
            }
            catch (Exception ex)
            {
                LoggingHandler.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true only when no problem was found; filterProblems is then null rather than an
        /// empty list, so callers must check for null.
        /// </summary>
        public bool ValidateFilter(EmailFilter filter, out List<string> filterProblems)
        {
            try
            {
                filterProblems = null;

                // Only an exact empty string counts as a missing name; a null name slips through
                // this check.
                if (filter.FilterName == string.Empty)
                {
                    if(filterProblems == null)
                        filterProblems = new List<string>();

                    filterProblems.Add("* Select Filter Name");                    
                }

                // Both item lists must be non-null, otherwise Count throws, and the exception is
                // logged and rethrown.
                if (filter.UserSelectedFilterItems.Count == 0)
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

                return (filterProblems == null);

            }
            catch (Exception ex)
            {
                LoggingHandler.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Filters are read through the persistData passed in, but copies are written through this
        /// handler's own _perSistData.
        /// </summary>
        public void CopyFilters(ref Persist persistData, List<int> filterIDs, int emailAccountDestinationID)
        {
            try
            {
                var copier = new DataTransfer();

                var accountFilters = new EmailFilters(ref persistData);

                foreach (var filterID in filterIDs)
                {                    
                    // IDs with no matching filter are skipped without any error.
                    var filter = accountFilters.Find(filterID);

                    if(filter != null)                    
                        copier.AccountFilterCopy(ref _perSistData, filter, emailAccountDestinationID);                    
                }               
            }
            catch (Exception ex)
            {
                LoggingHandler.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// attachmentName and contentType are not used; the bytes go straight to filePath.
        /// </summary>
        public void SaveAttachment(byte[] attachment, string attachmentName, string contentType, string filePath)
        {
            try
            {               
                // if an attachment is null or empty [0], no data returned
                if (attachment != null && attachment.Length > 0)
                {                                                                    
                    // Overwrites any existing file at filePath; IO failures are logged and
                    // rethrown.
                    System.IO.File.WriteAllBytes(filePath, attachment);                   
                }
            }
            catch (Exception ex)
            {
                LoggingHandler.LogError(ex);
                throw;
            }
        }
    }
}
