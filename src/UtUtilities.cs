/*
 * Wraps XmlSerializer so that a failed write gives null and a failed read gives the type's default
 * value, and forwards the network check and error logging to one call each.
 */
using System;
using System.IO;
using System.Xml.Serialization;

public class UtUtilities
{
    /// <summary>
    /// Null when the object can't be serialized.
    /// </summary>
    public static string SerializeToXml(object inObject)
    {
        try
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(inObject.GetType()).Serialize(writer, inObject);
            return writer.ToString();
        }
        catch (InvalidOperationException)
        {
            // XmlSerializer reports type and content errors as InvalidOperationException; a null
            // inObject instead throws NullReferenceException at GetType, before the try can catch
            // it.
            return null;
        }
    }

    /// <summary>
    /// Null when the text does not parse.
    /// </summary>
    public static T DeserializeFromXml<T>(string inXml)
    {
        try
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(inXml));
        }
        catch (InvalidOperationException)
        {
            // For a value type T this is a zeroed value, not null; a null inXml throws
            // ArgumentNullException from StringReader, which this catch does not take.
            return default(T);
        }
    }

    public static bool IsConnectedToWWW()
    {
        return CydaVio.IsWWWConnected();
    }
}

public class UtDebug
{
    public static void LogError(object inMessage)
    {
        UnityEngine.Debug.LogError(inMessage);
    }
}
