/*
 * Writes any object to an indented UTF-8 XML file with XmlSerializer, creating the target folder
 * when needed, and reads such a file back as a given type. Both methods report failure through
 * their return value instead of throwing: false from the writer, default(T) from the reader. Of
 * all the failures, only an error during serialization shows a message box. The writer or reader
 * is closed in a finally block once it has been opened.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Damage
{
    public static class Serialize
    {
        public static bool SerializeToXmlFile(string path, object toSerialize)
        {
            XmlTextWriter writer;
         
            try
            {
                string directory = System.IO.Path.GetDirectoryName(path);
                // An empty directory means the path is a bare file name resolved against the
                // current folder, so no folder is created.
                if (directory != "" && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Failing to create the folder or open the file returns false without any message,
                // unlike a serialization failure below.
                writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
            }
            catch (Exception)
            {
                return false;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(toSerialize.GetType());
                serializer.Serialize(writer, toSerialize);
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to serialize object:" + Environment.NewLine + Environment.NewLine + err.Message, "Serialization Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                writer.Close();
            }
            return true;
        }

        public static T DeserializeFromXmlFile<T>(string path)
        {
            XmlTextReader reader;
           
            try
            {
                reader = new XmlTextReader(path);
                // With no resolver, the reader does not fetch external resources such as DTDs
                // named in the file.
                reader.XmlResolver = null;
            }
            catch (Exception)
            {
                return default(T);
            }
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                // Malformed XML, a type mismatch or an unreadable file all end at the final
                // return. Callers get default(T), which is null for reference types, in every such
                // case.
                return (T)deserializer.Deserialize(reader);
            }
            catch (Exception)
            {
            }
            finally
            {
                reader.Close();
            }
            return default(T);
        }
    } 
}
