using System;

namespace FacebookGraphAPI
{
    /// <summary>
    /// Error of a Graph request or of the login: Type is the API error type (or a code of this
    /// library such as "RequestFailed"), Message its text.
    /// </summary>
    public class FacebookException : Exception
    {
        private string m_type;

        public FacebookException(string type, string message)
            : base(message)
        {
            m_type = type;
        }

        public FacebookException(string type, string message, Exception innerException)
            : base(message, innerException)
        {
            m_type = type;
        }

        public string Type
        {
            get { return (m_type); }
        }
    }
}
