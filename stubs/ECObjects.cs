// Stand-in for the EC object library's schemas and instances: a schema, a class in it, and an
// instance with named property values whose change raises ECPropertyValueChanged; the instance
// lists that a property pane shows.
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Schema
{
    public interface IECSchema
    {
        string Name { get; }
    }

    public class ECSchema : IECSchema
    {
        public ECSchema(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ECClass
    {
        public ECClass(string name, IECSchema schema)
        {
            Name = name;
            Schema = schema;
        }

        public string Name { get; private set; }

        public IECSchema Schema { get; private set; }
    }
}

namespace Bentley.ECObjects.Instance
{
    /// <summary>
    /// A named value of an instance.
    /// </summary>
    public class ECPropertyValue
    {
        public ECPropertyValue(IECInstance instance, string name, object value)
        {
            Instance = instance;
            Name = name;
            Value = value;
        }

        public IECInstance Instance { get; private set; }

        public string Name { get; private set; }

        public object Value { get; internal set; }
    }

    public class ECPropertyValueChangedEventArgs : EventArgs
    {
        public ECPropertyValueChangedEventArgs(ECPropertyValue propertyValue)
        {
            PropertyValue = propertyValue;
        }

        public ECPropertyValue PropertyValue { get; private set; }
    }

    public delegate void ECPropertyValueChangedHandler(object sender, ECPropertyValueChangedEventArgs args);

    public interface IECInstance
    {
        ECClass ClassDefinition { get; }

        /// <summary>
        /// The instance's values in the order they were first set.
        /// </summary>
        IList<ECPropertyValue> GetPropertyValues();

        /// <summary>
        /// Sets or adds the named value and raises ECPropertyValueChanged with it.
        /// </summary>
        void SetValue(string propertyName, object value);

        event ECPropertyValueChangedHandler ECPropertyValueChanged;
    }

    public class ECInstance : IECInstance
    {
        private readonly List<ECPropertyValue> m_propertyValues = new List<ECPropertyValue>();

        public ECInstance(ECClass classDefinition)
        {
            ClassDefinition = classDefinition;
        }

        public ECClass ClassDefinition { get; private set; }

        public event ECPropertyValueChangedHandler ECPropertyValueChanged;

        public IList<ECPropertyValue> GetPropertyValues()
        {
            return m_propertyValues.AsReadOnly();
        }

        public void SetValue(string propertyName, object value)
        {
            ECPropertyValue propertyValue = m_propertyValues.Find(delegate (ECPropertyValue candidate) { return candidate.Name == propertyName; });
            if (null == propertyValue)
            {
                propertyValue = new ECPropertyValue(this, propertyName, value);
                m_propertyValues.Add(propertyValue);
            }
            propertyValue.Value = value;

            ECPropertyValueChangedHandler handler = ECPropertyValueChanged;
            if (null != handler)
            {
                handler(this, new ECPropertyValueChangedEventArgs(propertyValue));
            }
        }
    }

    public class ECInstanceList : List<IECInstance>
    {
        public bool Has2DData { get; set; }
    }

    public class ECInstanceListSet : List<ECInstanceList>
    {
    }
}
