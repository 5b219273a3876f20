/*
 * Empty abstract base; its protected constructor lets only subclasses be created.
 */
using System.Xml.Serialization;

public abstract class AbstractStruct
{
    protected AbstractStruct()
    {
    }
}
