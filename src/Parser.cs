/*
 * Declares a parser that turns an XML element, given a context and an argument, into an object.
 */
using System.Xml;

public interface Parser
{
    object parse(XmlElement el, XmlContext context, object arg);
}
