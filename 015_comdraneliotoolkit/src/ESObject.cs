/*
 * Gives business objects two services: XML output and reflection-based deep copying. ToXml and
 * ToXmlDocument both ask GetSerializeStream for a rewound MemoryStream holding the XmlSerializer
 * output of the runtime type, read it, and close it in a finally block. Clone walks the readable
 * and writable properties and then every instance field, recursing into nested objects and
 * collections. Per-thread identity tables created by the outermost call let shared references and
 * cycles map to a single copy. CreateInstanceOfType builds the copies even for types lacking a
 * parameterless constructor, by filling constructor arguments with defaults or with recursively
 * built objects.
 */
using System;
using System.Collections;
using System.Reflection;
using com.dranelio.logging;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Runtime.Serialization;
using System.Globalization;
using com.dranelio.toolkit;


namespace com.dranelio.toolkit
{
    /// <summary>Abstract class used for exchanging business objects, with validation and cloning functions</summary>
    /// 
    [Serializable]
    [DataContract]
    public abstract class ESObject : ICloneable, IESObject, IFreshObject
    {
        // Values
        public const int INT_NOT_SET = -1;
        /// <summary>
        /// Bounds of the freshness scale; the base ComputeFreshness result of INT_NOT_SET (-1) lies
        /// below MIN_FRESHNESS, so it cannot be mistaken for a real score.
        /// </summary>
        public static readonly int MIN_FRESHNESS = 0;
        public static readonly int MAX_FRESHNESS = 10;        
                
        /// <summary>
        /// Constructor
        /// </summary>
        protected ESObject()
        {
            
        }

        /// <summary>
        /// Freshness computing
        /// </summary>
        /// <returns></returns>
        public virtual int ComputeFreshness()
        {
            // Derived classes override this; the base class reports that no freshness has been
            // computed.
            return INT_NOT_SET;
        }

        /// <summary>
        /// xml serialization
        /// </summary>
        /// <returns></returns>
        public string ToXml()
        {
            MemoryStream stream = null;
            StringWriter sWriter = new StringWriter(CultureInfo.InvariantCulture);

            try
            {
                stream = GetSerializeStream();
                StreamReader sr = new StreamReader(stream);
                // WriteLine appends a line terminator after the XML text, so the returned string
                // ends with Environment.NewLine.
                sWriter.WriteLine(sr.ReadToEnd());
                sr.Close();
            }
            catch (InvalidOperationException InvOpEx)
            {
                // XmlSerializer reports serialization failures as InvalidOperationException; the
                // bare throw keeps the original stack trace after logging.
                Log.Error("Unable to serialize ESObject to Xml string.", InvOpEx);
                throw;
            }
            finally
            {
                // The caller owns the stream returned by GetSerializeStream, so it is closed here
                // whether reading succeeded or not.
                if (stream != null)
                    stream.Close();
            }

            string buffer = sWriter.ToString();
            sWriter.Close();

            return buffer;
        }

        /// <summary>
        /// // Serialize the current object in XML-Format.
        /// </summary>
        /// <returns>an XmlDocument of the current object.</returns>
        public IXPathNavigable ToXmlDocument()
        {
            MemoryStream stream = null;
            XmlDocument result = new XmlDocument();
            // Keeps the whitespace text that the serializer writes between elements, so the
            // document matches the ToXml string.
            result.PreserveWhitespace = true;

            try
            {
                stream = GetSerializeStream();
                // Reading starts at position 0 only because GetSerializeStream rewinds the stream
                // before returning it.
                XmlTextReader reader = new XmlTextReader(stream);
                result.Load(reader);
            }
            catch (InvalidOperationException InvOpEx)
            {
                Log.Error("Unable to serialize ESObject to XmlDocument.", InvOpEx);
                throw;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return result;
        }

        private MemoryStream GetSerializeStream()
        {
            // Building the serializer from GetType() rather than ESObject means the members of the
            // concrete derived class are written.
            System.Xml.Serialization.XmlSerializer sr = new System.Xml.Serialization.XmlSerializer(GetType());
            System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            ns.Add(string.Empty, string.Empty);
            MemoryStream memStream = new MemoryStream();
            sr.Serialize(memStream, this , ns);
            // Without this rewind the stream would sit at its end and both readers would see no
            // content.
            memStream.Seek(0, SeekOrigin.Begin);

            return memStream;
        }

        #region ICloneable

        /// <summary>
        /// ThreadStatic gives each thread its own tables, so clones running on different threads
        /// never see each other's entries; null means no clone is in progress on this thread.
        /// </summary>
        [ThreadStatic]
        private static ObjectIDGenerator cloneIds;
        [ThreadStatic]
        private static Hashtable cloneResults;


        /// <summary>
        /// Perform a deep Copy of the object.
        /// </summary>
        /// <returns>The copied object.</returns>
        /// <remarks>
        /// Perform a recursive copy of the object.
        /// </remarks>
        public object Clone()
        {
            return Clone(this);
        }

        /// <summary>
        /// Perform a deep Copy of the object passed as parameter.
        /// </summary>
        /// <param name="original">Object</param>
        /// <returns>The copied object.</returns>
        private object Clone(object original)
        {
            // Only the call that finds no tables creates them; recursive calls for nested values
            // reuse the same tables, so identity is tracked across the whole object graph.
            bool outermost = cloneIds == null;
            if (outermost)
            {
                cloneIds = new ObjectIDGenerator();
                cloneResults = new Hashtable();
            }
        	try
            {
                // Strings and value types are returned as is, because strings cannot be changed in
                // place and value types are copied on assignment.
                Type objType = original.GetType();

                //return if valuetype
                if (objType.IsValueType || objType == System.Type.GetType("System.String"))
                    return original;

                //defines the BindingFlags the Type Instance will use
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic;

                //Return the copy already made of this object, if any
                bool firstTime;
                // HasId returns 0 for an object not yet seen. For example, with A.b = B and B.a =
                // A, cloning A registers A, cloning B registers B, and B.a then finds A's id and
                // receives A's copy instead of looping.
                long id = cloneIds.HasId(original, out firstTime);
                if (id != 0)
                    return cloneResults[id];

                //Create an instance of the object
                object result = CreateInstanceOfType(objType);
                // The copy is registered before its members are filled, so a cycle leading back to
                // this original resolves to this partly built result.
                cloneResults[cloneIds.GetId(original, out firstTime)] = result;
                

                //Iterate on the result properties (only Read and Write properties)
                foreach (PropertyInfo property in result.GetType().GetProperties(flags))
                {
                    // Get-only and set-only properties are skipped; any data they expose is
                    // reached only if it also sits in a field, which the loop below copies.
                    if (property.CanRead && property.CanWrite)
                    {
                        //Copy the original property's value in result property
                        object originalValue = property.GetValue(original, null);
                        if(originalValue != null)
                        {
                            //Copy Clonable properties
                            Type propertyType = originalValue.GetType();
                            // The value's own Clone result is stored first. A later branch may
                            // replace it: the final else for non-enumerables, or the list rebuild
                            // for IList values.
                            if (propertyType.GetInterface("ICloneable") != null)
                            {
                                property.SetValue(result, ((ICloneable)originalValue).Clone(), null);
                            }

                            if (propertyType.GetInterface("IEnumerable") != null)
                            {
                                IEnumerable originalOutputList = (IEnumerable)originalValue;
                                // An enumerable that is neither IList nor IDictionary gets no
                                // further copying here, so it keeps the ICloneable result or
                                // whatever the result's constructor set.
                                if (propertyType.GetInterface("IList") != null)
                                {
                                    int i = 0;
                                    var resultList = (IList)property.GetValue(result, null);
                                    // A fixed-size list already on the result is filled in place.
                                    // Otherwise a new instance of the original's runtime type is
                                    // used, so items are not appended after entries the result's
                                    // constructor may have added.
                                    if (resultList == null || !resultList.IsFixedSize)
                                    {
                                        resultList = (IList)CreateInstanceOfType(propertyType);
                                        property.SetValue(result, resultList, null);
                                    }
                                    foreach (object item in originalOutputList)
                                    {
                                        // The counter i gives the write position for fixed-size
                                        // targets. A fixed-size target shorter than the source
                                        // fails on the index write.
                                        if (resultList.IsFixedSize)
                                            resultList[i] = Clone(item);
                                        else
                                            resultList.Add(Clone(item));
                                        i++;
                                    }
                                }
                                else if (propertyType.GetInterface("IDictionary") != null)
                                {
                                    // A dictionary already created by the result's constructor is
                                    // kept. Only values are cloned and keys are shared, so entries
                                    // under the same key are overwritten.
                                    var resultDictionary =  (IDictionary)property.GetValue(result, null);
                                    if (resultDictionary == null)
                                    {
                                        resultDictionary = (IDictionary)CreateInstanceOfType(propertyType);
                                        property.SetValue(result, resultDictionary, null);
                                    }
                                    foreach(DictionaryEntry item in (IDictionary)originalValue)
                                    {
                                        resultDictionary[item.Key] = Clone(item.Value);
                                    }
                                }
                            }
                            else property.SetValue(result, Clone(originalValue), null);
                        }
                    }
                }
                //Iterate on the result fields
                foreach (FieldInfo field in result.GetType().GetFields(flags))
                {
                    //Copy the original property's value in result property
                    object originalValue = field.GetValue(original);
                    if (originalValue != null)
                    {
                        //Copy Clonable fields
                        Type fieldType = field.FieldType;
                        if (fieldType.GetInterface("ICloneable") != null)
                        {
                            field.SetValue(result, ((ICloneable)originalValue).Clone());
                        }

                        if (fieldType.GetInterface("IEnumerable") != null)
                        {
                            IEnumerable originalOutputList = (IEnumerable)originalValue;
                            if (fieldType.GetInterface("IList") != null)
                            {
                                int i = 0;
                                var resultList = (IList)field.GetValue(result);
                                if (resultList == null || !resultList.IsFixedSize)
                                {
                                    resultList = (IList)CreateInstanceOfType(originalValue.GetType());
                                    field.SetValue(result, resultList);
                                }
                                foreach (object item in originalOutputList)
                                {
                                    if (resultList.IsFixedSize)
                                        resultList[i] = Clone(item);
                                    else
                                        resultList.Add(Clone(item));
                                    i++;
                                }
                            }
                            else if (fieldType.GetInterface("IDictionary") != null)
                            {
                                var resultDictionary = (IDictionary)field.GetValue(result);
                                if (resultDictionary == null)
                                {
                                    resultDictionary = (IDictionary)CreateInstanceOfType(originalValue.GetType());
                                    field.SetValue(result, resultDictionary);
                                }
                                foreach (DictionaryEntry item in (IDictionary)originalValue)
                                {
                                    resultDictionary[item.Key] = Clone(item.Value);
                                }
                            }
                        }
                        else field.SetValue(result, Clone(originalValue));
                    }
                }
                // Fields include the compiler-generated backing fields of auto-properties, so such
                // values are set by both loops and the field copy is the one kept.
                return result;
            }
            catch (Exception ex)
            {
                // Every enclosing recursive Clone level also catches, logs and rethrows, so one
                // failure deep in the graph is logged once per level.
                Log.Error("ESObject.Clone failed", ex);
                throw;
            }
            finally
            {
                // Clearing only at the outermost level keeps the tables alive for nested calls and
                // gives the next top-level Clone on this thread an empty identity map, even after
                // an exception.
                if (outermost)
                {
                    cloneIds = null;
                    cloneResults = null;
                }
            }
        }

        /// <summary>
        /// Creates an instance of a Type whatever the constructor is
        /// </summary>
        /// <param name="type">The type of the object needed</param>
        /// <returns>An instance of the Type</returns>
        private object CreateInstanceOfType(Type type)
        {
            object result = null;
            // A public parameterless constructor is used when there is one; otherwise the first
            // public constructor returned by reflection is chosen.
            if (type.GetConstructor(Type.EmptyTypes) != null)
                result = Activator.CreateInstance(type);
            else
            {
                var constructors = type.GetConstructors();
                if (constructors != null && constructors.Length > 0)
                {
                    var constructorInfo = type.GetConstructors()[0];
                    var parameters = constructorInfo.GetParameters();
                    var paramsInfo = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        // DBNull.Value marks a parameter without a default value. Optional
                        // parameters take their declared default; other parameters get an object
                        // built recursively by this method.
                        if (parameters[i].DefaultValue != DBNull.Value)
                            paramsInfo[i] = parameters[i].DefaultValue;
                        else
                        {
                            //We go recurcively until we find a constructor without parameter...
                            var parameterType = parameters[i].ParameterType;
                            paramsInfo[i] = CreateInstanceOfType(parameterType);
                        }
                    }
                    result = constructorInfo.Invoke(paramsInfo);
                }
            }

            // The result stays null when the type has no public constructor at all.
            return result;
        }


        #endregion
    }
}
