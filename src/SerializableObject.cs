using System;
using System.Xml.Serialization;
using System.ComponentModel;


namespace Damage
{
    /// <summary>
    /// A simple base class which adds two simple functions that handle the
    /// operation of serializing and de-serializing the class instance automatically.
    /// </summary>
    [Serializable()]
    public abstract class SerializableObject
    {
        /// <summary>
        /// NonSerialized and XmlIgnore keep the path out of the file; TryLoad fills it in instead.
        /// </summary>
        [NonSerialized()]
        private string memberFilename;

        /// <summary>
        /// Gets or sets the name of the file this object was loaded from.  This
        /// is used so that the object knows where to write itself upon saving.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string Filename
        {
            get { return this.memberFilename; }
            set { this.memberFilename = value; }
        }

        /// <summary>
        /// Writes the object instance out in a serialized form.
        /// </summary>
        /// <param name="path">The full path of the file to write to.</param>
        /// <returns>
        /// True if the serialization process was successful, otherwise false.
        /// </returns>
        public bool Save(string path)
        {
            // Writes to the given path, not to Filename.
            return Serialize.SerializeToXmlFile(path, this);
        }

        /// <summary>
        /// Tries to load an object from the given file path.  This function
        /// passes off the generic type L on to the actual
        /// serialization method so that the proper type is returned.
        /// </summary>
        /// <param name="path">The full path of the file to read from.</param>
        /// <returns>
        /// An instance of the object if the deserialization was successful.
        /// Otherwise, a new instance is returned.
        /// </returns>
        public static L TryLoad<L>(string path)
        {
            L newObject = Serialize.DeserializeFromXmlFile<L>(path);

            // A null result counts as a failed load and is replaced by a default instance. L needs
            // a public parameterless constructor and must derive from SerializableObject;
            // otherwise the cast gives null and the next line throws. Filename is set even when no
            // file existed.
            if (newObject == null) newObject = Activator.CreateInstance<L>();
            (newObject as SerializableObject).memberFilename = path;
            return newObject;
        }

    }
}
