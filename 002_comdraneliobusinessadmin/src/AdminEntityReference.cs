using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using com.dranelio.logging;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEntityReference : BaseAdminPropertyChanged, IAdminReference
    {
        #region Constants

        static private readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs = new PropertyChangedEventArgs("NetsportId");
        /// <summary>
        /// Serialized as a field because DataType has no setter.
        /// </summary>
        [DataMember]
        protected AdminDataType _internalDataType;
        protected int _netsportId;
        static private readonly Type _stringType = typeof(string);
        public const int INT_NOT_SET = -1;
        public const string STR_NOT_SET = "";

        #endregion


        #region Contructor
        public AdminEntityReference(AdminDataType dataType)
        {
            // An entity starts with NetsportId -1 until a real id is assigned.
            _netsportId = INT_NOT_SET;

            // "All" is a query wildcard, not a concrete type, so it is refused here.
            if (dataType == AdminDataType.All)
                throw new ArgumentOutOfRangeException("DataType", dataType, "An Entity has to have a type different from \"All\"");
            _internalDataType = dataType;
        }
        #endregion

        #region Properties

        [DataMember]
        public int NetsportId
        {
            get { return this._netsportId; }
            set
            {
                if (this._netsportId != value)
                {
                    this._netsportId = value;
                    RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
                }
            }
        }


        public AdminDataType DataType
        {
            get { return this._internalDataType; }
        }

        #endregion

        #region IAdminId
        /// <summary>
        /// ICloneable entry point for a reflection-based deep copy; any exception during the copy
        /// is logged and thrown on to the caller.
        /// </summary>
        public object Clone()
        {
            return Clone(this);
        }

				/// <summary>
				/// To clone an object using reflexion to avoid reference to the original object
				/// </summary>
				/// <param name="obj">The object to clone</param>
				/// <returns>A new object which is deep clone of the parameter</returns>
        private object Clone(object obj)
        {
            try
            {
                Type type = obj.GetType();
                // Value types and strings are returned as they are: copying a value type already
                // makes a copy, and strings are immutable.
                if (type.IsValueType || type == _stringType)
                {
                    return obj;
                }
                BindingFlags flags = BindingFlags.Instance | 
                                     BindingFlags.Public | BindingFlags.NonPublic;
                // The copy is built by CreateInstanceOfType, so constructor side effects such as
                // the collections a story constructor creates take place before the values are
                // copied over.
                object o = CreateInstanceOfType( type );
               
                // Only properties with both a getter and a setter are copied. The fields are
                // copied afterwards and may overwrite what the properties set.
                foreach (PropertyInfo propertyInfo in o.GetType().GetProperties(flags))
                {
                    if (propertyInfo.CanRead && propertyInfo.CanWrite)
                    {
                        object value = propertyInfo.GetValue(obj, null);
                        if (value != null)
                        {
                            //if the property is cloneable, just set it
                            if (value.GetType().GetInterface("ICloneable") != null)
                            {
                                propertyInfo.SetValue(o, ((ICloneable)value).Clone(), null);
                            }
                            //if it ain't, but it implements IEnummerable, then it's an array or collection,
                            //in that case we must clone each of the elements
                            //we don't know what kind of array or collection we have, but we handle the two basic cases:
                            //IList (which covers arrays and typed collections) and IDictionary (which covers Dictionary and Hashtable)
                            //What we do is loop all the elements and clone them on by one
                            if (value.GetType().GetInterface("IEnumerable") != null)
                            {
                                IEnumerable en = (IEnumerable)value;
                                if (value.GetType().GetInterface("IList") != null)
                                {
                                    int i = 0;
                                    // Items are written by index into the list held by the new
                                    // object; items beyond its length are added, and a null list
                                    // is first replaced by a new one of the source's type.
                                    IList list = (IList)propertyInfo.GetValue(o, null);
                                    if (list == null)
                                    {
                                        list = (IList)CreateInstanceOfType(value.GetType());
                                        propertyInfo.SetValue(o, list, null);
                                    }
                                    foreach (object item in en)
                                    {
                                        //Set the element by index
                                        if (i < list.Count) list[i] = Clone(item); else list.Add(Clone(item));
                                        i++;
                                    }
                                }
                                else if (value.GetType().GetInterface("IDictionary") != null)
                                {
                                    IDictionary dic = (IDictionary)propertyInfo.GetValue(o, null);
                                    foreach (DictionaryEntry item in (IDictionary)value)
                                    {
                                        //set the element by its key name
                                        dic[(item.Key)] = Clone(item.Value);
                                    }
                                }
                            }
                            else
                            {
                                //if it's neither Enummerable nor ICloneable nor a simple type, it's a Reference and is should
                                //also be cloned recursively
                                propertyInfo.SetValue(o, Clone(value), null);
                            }
                        }
                    }
                }
               
                // Only instance fields are copied; static fields are shared by every instance and
                // are left as they are.
                foreach (FieldInfo fieldInfo in o.GetType().GetFields(flags))
                {
                    object value = fieldInfo.GetValue(obj);

                    //this code is exactly as the Property handling, see above for comments
                    if (value != null)
                    {
                        // Here the declared field type is tested, whereas the property loop tests
                        // the runtime type of the value.
                        Type fieldType = fieldInfo.FieldType;
                        if (fieldType.GetInterface("ICloneable") != null)
                        {
                            fieldInfo.SetValue(o, ((ICloneable)value).Clone());
                        }
                        if (fieldType.GetInterface("IEnumerable") != null)
                        {
                            IEnumerable en = (IEnumerable)value;
                            if (fieldType.GetInterface("IList") != null)
                            {
                                int i = 0;
                                IList list = (IList)fieldInfo.GetValue(o);
                                if (list == null)
                                {
                                    list = (IList)CreateInstanceOfType(value.GetType());
                                    fieldInfo.SetValue(o, list);
                                }
                                foreach (object item in en)
                                {
                                    if (i < list.Count) list[(i)] = Clone(item); else list.Add(Clone(item));
                                    i++;
                                }
                            }
                            else if (fieldType.GetInterface("IDictionary") != null)
                            {
                                IDictionary dic = (IDictionary)fieldInfo.GetValue(o);
                                foreach (DictionaryEntry item in (IDictionary)value)
                                {
                                    dic[(item.Key)] = Clone(item.Value);
                                }
                            }
                        }
                        else
                        {
                            fieldInfo.SetValue(o, Clone(value));
                        }
                    }
                }
              
              return o;
            }
            catch (Exception exception)
            {
              // Errors are logged and passed on, so a caller never takes the original for a copy.
              Log.Error("Unable to deep clone the object.", exception);
              throw;
            }
        }

        private object CreateInstanceOfType(Type type)
        {
          object result = null;

          // A string parameter gets the empty string, built here rather than through a string
          // constructor called with a null pointer.
          if (type == _stringType)
          {
            return STR_NOT_SET;
          }

          // The parameterless constructor is preferred. Otherwise only the first public
          // constructor is used, with placeholder arguments.
          if (type.GetConstructor(Type.EmptyTypes) != null)
          {
            result = Activator.CreateInstance(type);
          }
          else
          {
            ConstructorInfo[] constructors = type.GetConstructors();
            if (constructors != null && constructors.Length != 0)
            {
              ConstructorInfo constructor = type.GetConstructors()[0];

              var parameters = constructor.GetParameters();

              object[] parameterInstances = new object[parameters.Length];
              for (int i = 0; i < parameters.Length; i++)
              {
                Type parameterType = parameters[i].ParameterType;
                // Enum parameters get their zero value. An enum check that rejects one, such as
                // the "All" check in this class, may then throw.
                if (parameterType.IsEnum)
                {
                  parameterInstances[i] = Activator.CreateInstance(parameterType);
                }
                else if (parameters[i].DefaultValue == null || parameters[i].DefaultValue is DBNull)
                {
                  // Parameters without a default are built recursively the same way. A type with
                  // no public constructor yields null here.
                  parameterInstances[i] = CreateInstanceOfType(parameterType);
                }
                else
                {
                  parameterInstances[i] = parameters[i].DefaultValue;
                }
              }

              result = constructor.Invoke(parameterInstances);
            }
          }
          return result;
        }

        #endregion

        #region Method override Object

        public override string ToString()
        {
          return "DataType: " + _internalDataType + " NetsportId: " + _netsportId;
        }

        #endregion
    }
}
