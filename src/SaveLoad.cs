/*
 * Static helpers that write an object graph to a file with BinaryFormatter, read it back, and
 * delete the file.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

class SaveLoad
{
    public static void SaveFile(string filename, object obj)
    {
        // FileMode.Create replaces any existing file at this path.
        Stream stream = File.Open(filename, FileMode.Create);
        BinaryFormatter bFormatter = new BinaryFormatter();
        bFormatter.Serialize(stream, obj);
        stream.Close();
    }

    public static object LoadFile(string filename)
    {
        try
        {
            using Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
            BinaryFormatter bFormatter = new BinaryFormatter();
            object o = bFormatter.Deserialize(stream);
            stream.Close();
            return o;
        }
        catch (System.Exception)
        {
            // Any failure, such as a missing file or unreadable data, comes back as null, so
            // callers must check for it.
            return null;
        }
    }

    public static void DeleteFile(string filename)
    {
        // Deletes only when the file exists; a missing file is a no-op.
        if (File.Exists(filename))
        {
            File.Delete(filename);
        }
    }
}
