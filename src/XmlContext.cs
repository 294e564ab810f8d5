/// <summary>
/// The context handed to Parser.parse.
/// </summary>
public class XmlContext
{
}
