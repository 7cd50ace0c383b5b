/*
 * Exception holding one message or a list of messages; a list is joined into the base message and
 * its count is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WGCommon.Exceptions
{
    public class JalriNoException : Exception
    {
        #region Private Fields
        private readonly List<string> _msgList;
        #endregion


        #region Constructors
        public JalriNoException(string msg) : base(msg)
        {
        }

        public JalriNoException(string msg, Exception innerException) : base(msg, innerException)
        {
        }

        /// <summary>
        /// Each entry gets a trailing newline, so ["a","b"] becomes "a" + NewLine + "b" + NewLine.
        /// </summary>
        public JalriNoException(List<string> msgList) : base(msgList.Aggregate(string.Empty,
            (accumulator, s) => accumulator + s + Environment.NewLine))
        {
            _msgList = msgList;
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Zero for the string constructors, which leave _msgList null.
        /// </summary>
        public int MessageNum => _msgList?.Count ?? 0;
        #endregion
    }
}
