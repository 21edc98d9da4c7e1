/*
 * Holds the outcome of one function-key search: its id, the search term and the converted keys.
 * One constructor creates an empty result for a given term and id. The other copies the id and
 * term from a Java FunctionKeySearchResult and converts each value of its result map into a
 * UccFunctionKey, skipping null entries and logging failures so that one bad entry does not stop
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NLog;

namespace UccAPI
{
    [DataContract(Name = "UccFunctionKeySearchResult")]
    public class UccFunctionKeySearchResult
    {
        private static NLog.Logger m_logger = LogManager.GetCurrentClassLogger();

        private UccPhoneClient m_phoneClient;

        internal UccFunctionKeySearchResult(string searchTerm, string searchId, UccPhoneClient phoneClient)
        {
            this.SearchId = searchId;
            this.SearchTerm = searchTerm;
            this.FunctionKeys = new List<UccFunctionKey>();
            this.m_phoneClient = phoneClient;
        }

        internal UccFunctionKeySearchResult(de.cyteren.integration.uci.java.v30.types.FunctionKeySearchResult searchResult, UccPhoneClient phoneClient)
        {
            this.SearchId = searchResult.getSearchId();
            this.SearchTerm = searchResult.getSearchTerm();
            this.FunctionKeys = new List<UccFunctionKey>();
            this.m_phoneClient = phoneClient;

            m_logger.Trace("Term: {0}, search ID: {1}", SearchTerm, SearchId);

            try
            {
                 // Keys are read from the values of the Java result map, so FunctionKeys follows
                 // that collection's iteration order.
                 java.util.Collection results = searchResult.getResultList().values();
                 if (!results.isEmpty())
                 {
                     if (UccFunctionKeys.m_logPresence)
                         m_logger.Trace("Term: {0}, search ID: {1}, result count: {2}", SearchTerm, SearchId, results.size());

                    java.util.Iterator iter = results.iterator();

                    while (iter.hasNext())
                    {
                        // Each entry has its own try block, so a failed cast or conversion is
                        // logged and the loop goes on with the next entry.
                        try
                        {
                            de.cyteren.integration.uci.java.v30.types.FunctionKey functionKey = (de.cyteren.integration.uci.java.v30.types.FunctionKey)iter.next();
                            if (functionKey == null) continue;
                            
                            UccFunctionKey uccFunctionKey = new UccFunctionKey(functionKey); /* Convert from Java type and add to our list */
                            this.FunctionKeys.Add(uccFunctionKey);
                        }
                        catch (Exception e)
                        {
                            m_logger.ErrorException("Copy function key search results", e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure outside the loop, such as reading the map, is logged, and FunctionKeys
                // keeps whatever was converted before it, which may be nothing.
                m_logger.ErrorException("", e);
            }
        }

        [DataMember]
        public string SearchId { get; set; }

        [DataMember]
        public string SearchTerm { get; set; }

        [DataMember]
        public List<UccFunctionKey> FunctionKeys { get; set; }
    }
}
