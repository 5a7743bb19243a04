// A stand-in for the MSHTML interop (Microsoft.mshtml): the types TelriTia's virtual keyboard
// uses on the document of a WebBrowser page (focus, active element, INPUT elements). The
// document object itself comes from the browser control; nothing here builds one.
using System.Collections;

namespace mshtml
{
    public interface IHTMLElement
    {
        void click();
    }

    public interface IHTMLElement2
    {
        void focus();
    }

    public interface IHTMLInputElement
    {
        string type { get; }
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        /// <summary>The elements of the collection with the given tag name.</summary>
        object tags(object tagName);
    }

    /// <summary>The HTML document of a browser page.</summary>
    public abstract class HTMLDocumentClass
    {
        public abstract void focus();
        public abstract IHTMLElement activeElement { get; }
        public abstract IHTMLElementCollection all { get; }
    }
}
